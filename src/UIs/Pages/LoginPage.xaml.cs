/*
 * A login page that builds a LoginViewModel and exposes the password box's SecurePassword through
 * IHavePassword. Key presses in the password box update tagCount, a count capped at 4, and the
 * box's Tag shows that many dots. Pressing on the box clears the password, the count and the dots,
 * and shows a tooltip while Caps Lock is on. Paste and typed text are filtered by
 * KeyboardUtil.IsTextAllowed, and clicks decide whether the on-screen keypad is open.
 */
using System;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfKeyboard;
using EVTELIN.UIs.Comn;
using EVTELIN.UIs.ViewModel;
using EVTELIN.Src.Comn;
using EVTELIN.Globalization;
using EVTELIN.UIs.CustomControls;

namespace EVTELIN.UIs.Pages
{
    public partial class LoginPage : NonNavigationPage, IHavePassword
    {
        /// <summary>
        /// Counts key presses, not UserPassword's real length. It stays between 0 and 4.
        /// </summary>
        int tagCount;
        public LoginPage()
        {
            // If building the page or its view model throws, the error is reported and shown in a
            // message box, and the page is still created.
            try
            {
                InitializeComponent();
                DataContext = new LoginViewModel(ModalDialogParent);

                tagCount = 0;
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
                MessageBox.Show("PCPOS 구동에러 : " + ex.Message + " , " + ex.StackTrace + "," + ex.Source);
            }

        }
        public SecureString Password => UserPassword.SecurePassword;

        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Pastes that are not text are cancelled too, not only text that fails the check.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                var text = (string)e.DataObject.GetData(typeof(string));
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

        private void This_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.Source is FrameworkElement element)
            {
                // Uses exact type checks, so subclasses of TextBox or PasswordBox count as other
                // elements and close the keypad.
                if (element.GetType() == typeof(keyboard) || element.GetType() == typeof(Components.Top_Status_Bar)) return;

                if (element.GetType() == typeof(TextBox) || element.GetType() == typeof(PasswordBox))
                {
                    ((PosMain)Application.Current.MainWindow).KeyPadOpen(true);
                }
                else
                {
                    ((PosMain)Application.Current.MainWindow).KeyPadOpen(false);
                }
            }
        }



        private void PasswordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace lowers the count unless it is already 0. When IsNumericInput returns false
            // the count rises, up to 4. When it returns true the method returns and Tag stays as
            // it was.
            if (KeyboardUtil.IsBackSpace(e))
            {
                if (tagCount == 0)
                {
                    return;
                }
                else
                {
                    tagCount--;
                }
            }
            else if (!KeyboardUtil.IsNumericInput(e))
            {
                if (tagCount >= 0 && tagCount < 4)
                {
                    tagCount++;
                }
            }
            else
            {
                return;
            }

            UserPassword.Tag = CreatePasswordText(tagCount);
        }

        /// <summary>
        /// Builds the dot display. The first three dots each get two trailing spaces and the fourth
        /// gets none. For example, 2 gives "●  ●  " and 4 gives "●  ●  ●  ●".
        /// </summary>
        private string CreatePasswordText(int tagCount)
        {
            string passwordText = "";
            for (int i = 0; i < tagCount; i++)
            {
                if (i < 3)
                {
                    passwordText += "●  ";
                }
                else if (i == 3)
                {
                    passwordText += "●";
                }
            }

            return passwordText;
        }

        /// <summary>
        /// Each press starts entry over, so the dot count again matches an empty password.
        /// </summary>
        private void UserPassword_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Check_Capslock();

            UserPassword.Clear();
            tagCount = 0;
            UserPassword.Tag = string.Empty;
        }

        private void Check_Capslock()
        {
            // The tooltip is built once while Caps Lock is toggled on and removed when it is off,
            // so presses never stack tooltips.
            if ((Keyboard.GetKeyStates(Key.Capital) & KeyStates.Toggled) == KeyStates.Toggled)
            {
                if (UserPassword.ToolTip == null)
                {
                    ToolTip toolTip = new ToolTip();
                    toolTip.Content = Message.MESSAGE_CHECKCAPSLOCK;
                    toolTip.PlacementTarget = UserPassword;
                    toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                    UserPassword.ToolTip = toolTip;
                    toolTip.IsOpen = true;
                }
            }
            else
            {
                ToolTip tt = UserPassword.ToolTip as ToolTip;
                if (tt != null)
                {
                    tt.IsOpen = false;
                }
                UserPassword.ToolTip = null;
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the input handled drops any character IsTextAllowed rejects.
            e.Handled = !KeyboardUtil.IsTextAllowed(e.Text);
        }
    }
}
