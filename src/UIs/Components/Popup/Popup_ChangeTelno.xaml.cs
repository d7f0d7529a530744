/*
 * Popup for entering a new phone number, backed by a view model that is built with a close
 * handler. The code-behind filters the text box so that typed and pasted text both pass through
 * KeyboardUtil checks.
 */
using EVTELIN.Src.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace EVTELIN.UIs.Components.Popup
{
    public partial class Popup_ChangeTelno : PopupControl
    {
        public Popup_ChangeTelno()
        {
            InitializeComponent();
        }
        public Popup_ChangeTelno(PopupCloseHandler2 popupClose)
        {
            InitializeComponent();
            DataContext = new Popup_ChangeTelnoVIewModel(popupClose);
        }

        /// <summary>
        /// Cancels a paste of anything that is not a string. It also cancels a string that fails
        /// the same check as typed text, so pasting can't get around the input filter.
        /// </summary>
        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
		{
			if (e.DataObject.GetDataPresent(typeof(string)))
			{
				string text = (string)e.DataObject.GetData(typeof(string));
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
			// Setting Handled to the result blocks the key whenever IsNumericInput returns true.
			e.Handled = KeyboardUtil.IsNumericInput(e);
		}

		private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// Text rejected by IsTextAllowed is marked handled, so it never reaches the box.
			e.Handled = !KeyboardUtil.IsTextAllowed(e.Text);
		}
    }
}
