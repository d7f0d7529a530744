using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using EVTELIN.Globalization;
using EVTELIN.Src.Comn;
using EVTELIN.UIs.Comn;
using EVTELIN.UIs.ViewModel;

using EVTELIN.Src.DllApiObject;
using EVTELIN.Src.DllApiObject.Mq;
using EVTELIN.UIs.CustomControls;
using static EVTELIN.Src.Util;

namespace EVTELIN.UIs.Pages
{
    /// <summary>
    /// BillingPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class BillingPage : NonNavigationPage
    {
        /// <summary>
        /// Focus goes to the amount field as soon as the page is built, so typing can start without
        /// a tap.
        /// </summary>
        public BillingPage(MqMessage mq, BillingMode mode)
        {
            InitializeComponent();
            DataContext = new BillingPageViewModel(mq, mode, ModalDialogParent);
            amtInput.Focus();
        }
        /// <summary>
        /// Opens in the QR amount-entry mode for the customer chosen on the main screen; the
        /// customer is loaded through the view model's customer callback.
        /// </summary>
        public BillingPage(string custSeq)
        {
            InitializeComponent();
            var vm = new BillingPageViewModel(null, BillingMode.금액등록_QR, ModalDialogParent);
            DataContext = vm;
            vm.customerRegCallback(true, custSeq);
            amtInput.Focus();
        }
        public BillingPage()
        {
            InitializeComponent();
            // With no message, the page opens in the QR amount-entry mode.
            DataContext = new BillingPageViewModel(null, BillingMode.금액등록_QR, ModalDialogParent);
            amtInput.Focus();
        }

        private void Page_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = e.Source as FrameworkElement;
            // A click on the page itself ("root") closes the keypad and stops there.
            if ("root".Equals(element?.Name))
            {
                ((PosMain)Application.Current.MainWindow).KeyPadOpen(false);
                return;
            }
            if (element != null)
            {
                // Clicks on the keypad itself or the status bar must leave the keypad state alone,
                // or typing on it would close it.
                if( element.GetType() == typeof(WpfKeyboard.keyboard) ||  element.GetType() == typeof(Components.Top_Status_Bar)) return;

                if (element is TextBox || element.GetType() == typeof(PasswordBox))
                {
                    // User clicked on a text box, show keyboard
                    ((PosMain)Application.Current.MainWindow).KeyPadOpen(true);
                }
                else
                {
                    // loop through all templated parents to see if any of them are text field
                    for (FrameworkElement parent = e.OriginalSource as FrameworkElement; parent != null; parent = parent.TemplatedParent as FrameworkElement)
                    {
                        if (parent is TextBoxBase || parent is PasswordBox)
                        {
                            // show keyboard
                            ((PosMain)Application.Current.MainWindow).KeyPadOpen(true);
                            return;
                        }
                    }

                    // if nothing found, hide keyboard
                    ((PosMain)Application.Current.MainWindow).KeyPadOpen(false);
                }
            }
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marks the key handled whenever IsNumericInput returns true, so the keys it accepts
            // never reach the box.
            e.Handled = KeyboardUtil.IsNumericInput(e);
        }

        private void UseAmtInput_LostFocus(object sender, RoutedEventArgs e)
        {
            // An emptied field falls back to "0" so the amount is never left blank.
            if (string.IsNullOrEmpty(useAmtInput.Text))
            {
                useAmtInput.Text = "0";
            }
        }

        private void UseAmtInput_GotFocus(object sender, RoutedEventArgs e)
        {
            // Clears a lone "0" on focus so the first digit typed replaces it instead of being
            // appended after it.
            if ("0".Equals(useAmtInput.Text))
            {
                useAmtInput.Text = string.Empty;
            }
        }
    }
}
