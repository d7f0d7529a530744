/*
 * Update prompt shown over login. Confirming starts Util.doUpdate. Cancelling may first resume an
 * automatic login through the stored login view model, then runs the base cancel handler.
 */
using EVTELIN.Src;
using static EVTELIN.Src.Util;
using EVTELIN.UIs.CustomControls;
using EVTELIN.UIs.ViewModel;
using System.Windows;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_CheckUpdate.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_CheckUpdate : PopupControl
    {
        public LoginViewModel ViewModel { get; set; }
        public Popup_CheckUpdate(LoginViewModel lvm)
        {
            InitializeComponent();
            this.ViewModel = lvm;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Util.doUpdate();
        }

        private void CancelButton_Click1(object sender, RoutedEventArgs e)
        {
            // A login is attempted only when there is a ViewModel, auto-login is on, the saved
            // password is non-empty and Util.isRestarted is false.
            if (ViewModel != null)
            {
                if (ViewModel.IsAutoLogin && PosInfo.LoginPW != "")
                {
                    if (!Util.isRestarted)
                    ViewModel.login(PosInfo.LoginPW);
                }
            }

            // Runs in every case, after any login attempt.
            CancelButton_Click(sender, e);
        }


    }
}
