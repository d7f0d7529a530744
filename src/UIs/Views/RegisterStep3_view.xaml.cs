using System.Windows.Controls;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// RegisterStep3_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RegisterStep3_view : UserControl
    {
        /// <summary>
        /// Contains only the markup setup.
        /// </summary>
        public RegisterStep3_view()
        {
            InitializeComponent();
        }
    }
}
