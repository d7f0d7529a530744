using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// RegisterStep2_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RegisterStep2_view : UserControl
    {
        public RegisterStep2_view()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A true result from IsNumericInput marks the key handled and blocks it.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = Src.Comn.KeyboardUtil.IsNumericInput(e);
        }
    }
}
