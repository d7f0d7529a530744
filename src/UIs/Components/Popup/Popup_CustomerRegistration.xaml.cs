/*
 * Hosts a registration form popup whose logic lives in a Popup_CustRegistViewModel set as
 * DataContext, while the code-behind only filters typed, pasted and key input for its text boxes
 * through KeyboardUtil.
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
    /// Popup_CustomerRegistration.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_CustomerRegistration : CustomControls.PopupControl
    {
        public Popup_CustomerRegistration(PopupOpenHandler popupOpen, PopupCloseHandler2 closePopup, string appUserSeq)
        {
            InitializeComponent();
            // This overload also passes appUserSeq, and it takes its handlers in the order open,
            // close, which is the reverse of the other constructor.
            DataContext = new EVTELIN.UIs.ViewModel.Popup_CustRegistViewModel(popupOpen, closePopup, appUserSeq);
        }

        public Popup_CustomerRegistration(PopupCloseHandler2 popupClose, PopupOpenHandler popupOpen)
        {
            InitializeComponent();
            DataContext = new EVTELIN.UIs.ViewModel.Popup_CustRegistViewModel(popupClose, popupOpen);
        }

        private void TextBox_KeyDown(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled discards the typed text, so any text that KeyboardUtil rejects never
            // reaches the box.
            e.Handled = !KeyboardUtil.IsTextAllowed(e.Text);
        }

        // Use the DataObject.Pasting Handler
        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Paste data with no string form is cancelled outright, and string data is cancelled
            // only when KeyboardUtil rejects it.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));
                if (!KeyboardUtil.IsTextAllowed(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The IsNumericInput result is used as Handled directly, so the key is blocked exactly
            // when that call returns true.
            e.Handled = KeyboardUtil.IsNumericInput(e);
        }
    }
}
