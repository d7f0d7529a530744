/*
 * Collects two numbers in a popup. Two PreviewKeyDown handlers limit bizTextbox and hpTextbox to
 * digits, editing keys and dashes, and each has its own digit cap. A shared TextChanged handler
 * enables confirmBtn only when both boxes hold text. The click action goes to the PopupControl
 * base constructor.
 */
using EVTELIN.Src.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static EVTELIN.UIs.strings.PopupString;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_RequestMms.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_RequestMms : CustomControls.PopupControl
    {
        public Popup_RequestMms(Action clickAction) : base(clickAction)
        {
            this.InitializeComponent();
        }

        private void TextBox1_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var key = e.Key;

            // With an IME active, the key arrives as ImeProcessed, so the real key is read from
            // ImeProcessedKey before the checks below.
            if ("ImeProcessed".Equals(e.Key.ToString()))
            {
                key = e.ImeProcessedKey;
            }

            //NumPad0 = 74, NumPad1 = 75, NumPad2 = 76, NumPad3 = 77, NumPad4 = 78, NumPad5 = 79, NumPad6 = 80,
            //NumPad7 = 81, NumPad8 = 82, NumPad9 = 83, D0 = 34, D1 = 35, D2 = 36, D3 = 37, D4 = 38, D5 = 39, D6 = 40, D7 = 41, D8 = 42, D9 = 43,
            if (
                key == Key.Back || ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && key == Key.V) ||
                key == Key.Left || key == Key.Right || key == Key.Delete || key == Key.Return ||
                key == Key.Subtract || key == Key.OemMinus
            )
            {
                // Backspace, arrows, Delete, Enter, Ctrl+V and both minus keys pass with no length
                // check, so pasted text is not held to the digit cap.
                e.Handled = false;
            }

            else if ((Key.D0 <= key && key <= Key.D9) || (Key.NumPad0 <= key && key <= Key.NumPad9))
            {
                // Digits are counted with dashes removed, and typing stops at 10: "123-45-6789"
                // has 9 digits, so one more is allowed, and after that the next one is refused.
                if (bizTextbox.Text.Replace("-","").Length > 9)
                    e.Handled = true;
                else
                    e.Handled = false;
            }
            else
            {
                // Any other key, letters and spaces included, is discarded.
                e.Handled = true;
            }
        }

        private void TextBox2_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var key = e.Key;

            if ("ImeProcessed".Equals(e.Key.ToString()))
            {
                key = e.ImeProcessedKey;
            }

            //NumPad0 = 74, NumPad1 = 75, NumPad2 = 76, NumPad3 = 77, NumPad4 = 78, NumPad5 = 79, NumPad6 = 80,
            //NumPad7 = 81, NumPad8 = 82, NumPad9 = 83, D0 = 34, D1 = 35, D2 = 36, D3 = 37, D4 = 38, D5 = 39, D6 = 40, D7 = 41, D8 = 42, D9 = 43,
            if (
                key == Key.Back || ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && key == Key.V) ||
                key == Key.Left || key == Key.Right || key == Key.Delete || key == Key.Return ||
                key == Key.Subtract || key == Key.OemMinus
            )
            {
                e.Handled = false;
            }

            else if ((Key.D0 <= key && key <= Key.D9) || (Key.NumPad0 <= key && key <= Key.NumPad9))
            {
                // This follows the rule of the first box but caps hpTextbox at 11 digits, so 10
                // present allows one more and 11 blocks further digits.
                if (hpTextbox.Text.Replace("-", "").Length > 10)
                    e.Handled = true;
                else
                    e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both boxes share this handler, so the button state is checked again after a change
            // to either one; a box holding only dashes still counts as filled.
            if (bizTextbox.Text.Length > 0 && hpTextbox.Text.Length > 0)
            {
                confirmBtn.IsEnabled = true;
            }
            else
            {
                confirmBtn.IsEnabled = false;
            }
        }
    }
}
