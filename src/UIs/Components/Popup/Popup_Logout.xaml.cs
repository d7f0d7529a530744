/*
 * Logout popup whose code-behind only loads its markup, whichever constructor is used. Its
 * behaviour lives in the markup and the PopupControl base.
 */
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;
using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_Logout.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_Logout : PopupControl
    {
        public Popup_Logout()
        {
            InitializeComponent();
        }

        public Popup_Logout(PopupCloseHandler popupClose)
        {
            InitializeComponent();
        }
    }
}
