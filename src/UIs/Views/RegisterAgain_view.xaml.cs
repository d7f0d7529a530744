/*
 * First re-registration screen with two areas, area1 and area2, of which area1 starts opened, and
 * each mouse handler closes the other one. The password box is exposed as SecureString via
 * IHavePassword, its keys are filtered through KeyboardUtil, and confirmBtn is enabled only while
 * it holds text.
 */
using EVTELIN.Src.Comn;
using EVTELIN.UIs.Comn;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// RegisterAgain_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RegisterAgain_view : UserControl, Comn.IHavePassword
    {
        public RegisterAgain_view()
        {
            InitializeComponent();
            area1.IsOpened = true;
        }

        public SecureString Password
        {
            get { return UserPassword.SecurePassword; }
        }

        private void PasswordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = Src.Comn.KeyboardUtil.IsNumericInput(e);
        }

        /// <summary>
        /// The press closes area2 but is left unhandled, so the pressed control still receives it.
        /// </summary>
        private void expander_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            area2.IsOpened = false;
            e.Handled = false;
        }

        /// <summary>
        /// Mirror of the handler above: it closes area1 and leaves the event unhandled.
        /// </summary>
        private void expander2_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            area1.IsOpened = false;
            e.Handled = false;
        }

        private void UserPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Length counts characters without revealing them, so an empty box (0) disables
            // confirmBtn, and the first typed character enables it.
            if(UserPassword.SecurePassword.Length > 0)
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
