/*
 * Two-button confirmation popup. The agree action goes to the PopupControl base, and the title,
 * optional subtitle and text go to the view model.
 */
using static EVTELIN.Src.Util;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using System;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_CommonDblBtn.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_CommonDblBtn : PopupControl
    {
        /// <summary>
        /// Loads the XAML with neither a DataContext nor an agree action.
        /// </summary>
        public Popup_CommonDblBtn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This shorter form passes a null subtitle to the same view model.
        /// </summary>
        public Popup_CommonDblBtn(string title, string text, Action agreeAction) : base(agreeAction)
        {
            InitializeComponent();
            DataContext = new Popup_CommonDblBtnViewModel(title, null, text);
        }

        public Popup_CommonDblBtn(string title, string subTitle, string text, Action agreeAction) : base(agreeAction)
        {
            InitializeComponent();
            DataContext = new Popup_CommonDblBtnViewModel(title, subTitle, text);
        }
    }
}
