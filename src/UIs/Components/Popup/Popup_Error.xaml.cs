/*
 * Error popup that builds its XAML and then passes the given element to the base SetParent method.
 */
using System.Windows;
using System.Windows.Controls;
using EVTELIN.UIs.CustomControls;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_Error.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_Error : PopupControl
    {
        public Popup_Error(UIElement element)
        {
            InitializeComponent();

            SetParent(element);
        }
    }
}
