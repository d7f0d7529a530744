/*
 * Pay result popup that only builds its XAML; this class sets no DataContext and has no handlers.
 */
using System.Windows;
using System.Windows.Controls;
using static EVTELIN.UIs.strings.PopupString;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_PayResultNoMembership.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_PayResultNoMembership : EVTELIN.UIs.CustomControls.PopupControl
    {
        public Popup_PayResultNoMembership()
        {
            this.InitializeComponent();
        }
    }
}
