/*
 * Collects three password entries and exposes them as SecureStrings through IHavePassword3,
 * because PasswordBox contents cannot be bound. The view model is created with the caller's
 * action. The confirm button becomes enabled only when all three boxes hold exactly four
 * characters.
 */
namespace EVTELIN.UIs.Components.Popup
{
    using EVTELIN.Src.Comn;
    using EVTELIN.UIs.Comn;
    using EVTELIN.UIs.CustomControls;
    using EVTELIN.UIs.ViewModel;
    using System;
    using System.Security;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Popup_ChangePassword.xaml의 상호 작용 논리
    /// </summary>
    public partial class Popup_ChangePassword : PopupControl, IHavePassword3
    {
        public Popup_ChangePassword(Action action)
        {
            InitializeComponent();
            this.DataContext = new Popup_ChangePasswordViewModel(action);
        }

        public SecureString Password
        {
            get { return UserPassword.SecurePassword; }
        }

        public SecureString Password2
        {
            get { return UserPassword2.SecurePassword; }
        }

        public SecureString Password3
        {
            get { return UserPassword3.SecurePassword; }
        }

        private void PasswordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key is swallowed exactly when KeyboardUtil.IsNumericInput returns true; every
            // other key reaches the PasswordBox.
            e.Handled = KeyboardUtil.IsNumericInput(e);
        }

        //종속성프로퍼티와 바인딩되어 있지 않기때문에 PasswordChanged를 활용해서 입력값을 확인 한다
        private void UserPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // All three boxes share this check, and it runs again on every change. For example,
            // lengths 4, 4, 3 leave the button disabled, and typing one more character in the
            // third box enables it. Any box with more than four characters disables it again.
            if (UserPassword.SecurePassword.Length == 4 && UserPassword2.SecurePassword.Length == 4 && UserPassword3.SecurePassword.Length == 4)
            {
                ConfirmBtn.IsEnabled = true;
            }
            else
            {
                ConfirmBtn.IsEnabled = false;
            }
        }
    }
}
