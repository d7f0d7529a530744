namespace EVTELIN.UIs.Components.Popup
{
    using EVTELIN.Src.Comn;
    using EVTELIN.UIs.CustomControls;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Popup_AuthOwner.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_AuthOwner : PopupControl
    {
        /// <summary>
        /// 재시도 활성화 타이머
        /// </summary>
        private System.Windows.Threading.DispatcherTimer timer;

        public Popup_AuthOwner() : base()
        {
            InitializeComponent();
        }

        public Popup_AuthOwner(System.Action clickAction, System.Action cancelAction) : base(clickAction, cancelAction)
        {
            InitializeComponent();
        }

        private void DoAuth_Click(object sender, RoutedEventArgs e)
        {
            // 1. 인증신청 버튼을 숨긴다.
            DoAuthBtn.Visibility = Visibility.Collapsed;

            // 2. 10초후에 재시도를 활성화한다. -> 사용자가 수동으로 인증거절처리를 할 수 있기 때문에 누를 수 있는 버튼은 준다.
            timer = new System.Windows.Threading.DispatcherTimer();
            // Retry is re-enabled only after ten seconds, giving the approval request time to be
            // answered first.
            timer.Interval = TimeSpan.FromSeconds(10);
            timer.Tick += new EventHandler(Timer_Tick);
            // A new timer is created on every click; the request button is collapsed first so it
            // cannot normally be clicked twice.
            timer.Start();
        }


        void Timer_Tick(object source, EventArgs e)
        {
            // 버튼 활성화
            ReAuthBtn.IsEnabled = true;

            // Stopping in the first tick makes the timer one-shot, so the retry button is enabled
            // once.
            timer.Stop();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = sender as TextBox;
            // Confirming is allowed as soon as any text is entered; clearing the box disables it
            // again.
            if (txt.Text.Length > 0)
            {
                ComfirmBtn.IsEnabled = true;
            }
            else
            {
                ComfirmBtn.IsEnabled = false;
            }
        }
    }
}
