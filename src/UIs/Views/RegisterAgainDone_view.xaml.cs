/*
 * Completion screen for re-registration; it only builds its XAML tree and sets no DataContext, so
 * bindings use the one inherited from its parent.
 */
using EVTELIN.UIs.Comn;
using EVTELIN.UIs.ViewModel;
using System.Security;
using System.Windows.Controls;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// RegisterAgainDone_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RegisterAgainDone_view : UserControl
    {
        public RegisterAgainDone_view()
        {
            InitializeComponent();
        }
    }
}
