/*
 * Builds a view model from the authentication number and the close callback, and sets it as
 * DataContext, so the popup's XAML binds to that view model.
 */
namespace EVTELIN.UIs.Components.Popup
{
    using static EVTELIN.UIs.Comn.EventHandlers;
    using EVTELIN.UIs.CustomControls;
    using EVTELIN.UIs.ViewModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;

    /// <summary>
    /// Popup_AuthConf.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_AuthConf : PopupControl
    {
        public Popup_AuthConf(string authNum, PopupCloseHandler PopupClose)
        {
            InitializeComponent();
            this.DataContext = new Popup_AuthConfViewModel(authNum, PopupClose);
        }
    }
}
