/*
 * Hosts the POS management tab: it builds the XAML tree, then sets a PosManagement_viewViewModel
 * as DataContext, passing the tab refresh handler by ref along with the popup opener.
 */
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.ViewModel;
using System.Windows.Controls;

namespace EVTELIN.UIs.Views
{
    /// <summary>
    /// PosManagement_view.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PosManagement_view : UserControl
    {
        public PosManagement_view(ref TabRefreshHandler trh, PopupOpenHandler openPopup)
        {
            InitializeComponent();
            DataContext = new PosManagement_viewViewModel(ref trh, openPopup);
        }
    }
}
