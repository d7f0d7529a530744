/*
 * Hosts the main tab. The constructor builds the XAML tree, then hands the generated
 * ModalDialogParent element, the tab refresh handler and the popup opener to a Main_ViewVIewModel,
 * which it sets as DataContext. The remaining handlers filter TextBox input through KeyboardUtil
 * for pasted data, key presses and typed text.
 */
using EVTELIN.Src.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// Main_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Main_view : UserControl
    {
        public Main_view(ref TabRefreshHandler tbrh, PopupOpenHandler PopupOpen )
        {
            InitializeComponent();

            // InitializeComponent must run first, because ModalDialogParent comes from the XAML
            // and is null before then; tbrh is passed on by ref, so the view model can assign the
            // caller's handler variable.
            DataContext = new Main_ViewVIewModel(this.ModalDialogParent, ref tbrh, PopupOpen);
        }
        #region Key Handler
        /// <summary>
        /// A paste goes through only when it carries string data that KeyboardUtil.IsTextAllowed
        /// accepts; any other clipboard format is cancelled outright.
        /// </summary>
        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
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

        /// <summary>
        /// KeyDown event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The result is used as-is for Handled, so a true return stops the key from reaching
            // the TextBox.
            e.Handled = KeyboardUtil.IsNumericInput(e);
        }

        /// <summary>
        /// TextInput event. (공백, 특수 문자)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text is dropped when IsTextAllowed rejects it, which matches the paste check
            // above.
            e.Handled = !KeyboardUtil.IsTextAllowed(e.Text);
        }
        #endregion
    }
}
