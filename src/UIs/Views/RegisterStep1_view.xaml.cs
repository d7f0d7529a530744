/*
 * First registration step. Its one handler marks a TextBox key press handled, keeping it out of
 * the box, whenever KeyboardUtil.IsNumericInput returns true.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// RegisterStep1_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RegisterStep1_view : UserControl
    {
        public RegisterStep1_view()
        {
            InitializeComponent();
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = Src.Comn.KeyboardUtil.IsNumericInput(e);
        }
    }
}
