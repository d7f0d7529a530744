using System.Windows.Controls;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// RegisterTerms_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RegisterTerms_view : UserControl
    {
        /// <summary>
        /// Contains only the markup setup; Popup_RegisterTerms wires btnNext and btnCancel itself.
        /// </summary>
        public RegisterTerms_view()
        {
            InitializeComponent();
        }
    }
}
