/*
 * Titled message popup with several constructors. One passes a given element to SetParent. The
 * others bind a message view model, optionally with a close handler, or with an agree action
 * handed to the base class.
 */
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using System;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_CommonTitle.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_CommonTitle : PopupControl
    {
        /// <summary>
        /// Sets no DataContext.
        /// </summary>
        public Popup_CommonTitle(System.Windows.UIElement element)
        {
            InitializeComponent();
            SetParent(element);
        }

        public Popup_CommonTitle(string message)
        {
            InitializeComponent();
            DataContext = new Popup_CommonViewModel(message);
        }

        public Popup_CommonTitle(string message, PopupCloseHandler popupClose)
        {
            InitializeComponent();
            DataContext = new Popup_CommonViewModel(message, popupClose);
        }


        /// <summary>
        /// The agree action goes only to the base class, and the view model gets the message alone.
        /// </summary>
        public Popup_CommonTitle(string message, Action agreeAction) : base(agreeAction)
        {
            InitializeComponent();
            DataContext = new Popup_CommonViewModel(message);
        }
    }
}
