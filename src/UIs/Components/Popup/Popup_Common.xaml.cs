/*
 * Common notice popup that binds a start date, end date and message to Popup_CommonViewModel.
 */
using static EVTELIN.Src.Util;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using System.Windows.Controls;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_Common.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_Common : PopupControl
    {
        /// <summary>
        /// Does not call InitializeComponent, so this instance loads no XAML content.
        /// </summary>
        public Popup_Common()
        {
        }

        public Popup_Common(string startDate, string endDate, string message)
        {
            InitializeComponent();
            DataContext = new Popup_CommonViewModel(startDate, endDate, message);
        }
    }
}
