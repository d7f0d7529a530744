/*
 * Loading popup whose constructor builds its XAML first and then hands the given element to the
 * base SetParent method.
 */
using EVTELIN.Src.Comn;
using System.Windows;
using System.Windows.Media.Animation;
using EVTELIN.UIs.CustomControls;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_Loading.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_Loading : PopupControl
    {
        public Popup_Loading(UIElement element)
        {
            InitializeComponent();

            this.SetParent(element);
        }
    }
}
