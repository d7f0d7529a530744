using System.Security;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// RegisterStep4_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RegisterStep4_view : UserControl, Comn.IHavePassword2
    {
        public RegisterStep4_view()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the view model the SecureString from the box, so the plain password never passes
        /// through a bound string.
        /// </summary>
        public SecureString Password
        {
            get { return UserPassword.SecurePassword; }
        }
        /// <summary>
        /// The second entry is the confirmation box; both go to the server as they are.
        /// </summary>
        public SecureString Password2
        {
            get { return UserPassword2.SecurePassword; }
        }

        /// <summary>
        /// The key is blocked whenever IsNumericInput returns true.
        /// </summary>
        private void PasswordBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = Src.Comn.KeyboardUtil.IsNumericInput(e);
        }
    }
}
