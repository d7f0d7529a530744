namespace EVTELIN.UIs.Components.Popup
{
    using EVTELIN.UIs.CustomControls;

    /// <summary>
    /// Popup_PayResult.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_PayResult : PopupControl
    {
        /// <summary>
        /// Has no logic of its own; content and actions come from the XAML and PopupControl.
        /// </summary>
        public Popup_PayResult()
        {
            InitializeComponent();
        }
    }
}
