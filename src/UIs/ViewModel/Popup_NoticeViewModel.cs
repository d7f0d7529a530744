/*
 * Backs a notice popup. The constructor copies the current notice sequence and text from PosInfo,
 * so later changes there do not reach a popup that is already open. One command writes the copied
 * sequence to the config under the never-show key and leaves the popup open; the other raises
 * PopupClose with true.
 */
using EVTELIN.Globalization;
using EVTELIN.Src.Comn;
using static EVTELIN.Src.Util;
using EVTELIN.UIs.Comn;

namespace EVTELIN.UIs.ViewModel
{
    public class Popup_NoticeViewModel : ViewModelBase
    {
        private string _NtContent;
        private string noticeSeq;

        public string NtContent { 
            get { return _NtContent; }
            set
            {
                _NtContent = value;
                this.OnPropertyChanged("NtContent");
            }
        }

        public event EventHandlers.PopupCloseHandler PopupClose;
        public Popup_NoticeViewModel(EventHandlers.PopupCloseHandler popupClose)
        {
            PopupClose += popupClose;
            noticeSeq = PosInfo.noticeSeq;
            NtContent = PosInfo.popContent;
        }

        private System.Windows.Input.ICommand _NeverShowAgainCommand;
        public System.Windows.Input.ICommand NeverShowAgainCommand
        {
            get
            {
                if (_NeverShowAgainCommand == null)
                {
                    _NeverShowAgainCommand = new RelayCommand2(NeverShowAgain);
                }
                return _NeverShowAgainCommand;
            }
        }

        private void NeverShowAgain()
        {
            // Saves the sequence captured at construction, not PosInfo's current one, and does not
            // close the popup.
            ConfigUtil.SaveConfig(CONFIG_KEY.NvShowNoticeSeq, noticeSeq);
        }

        private System.Windows.Input.ICommand _ShowDtCommand;
        public System.Windows.Input.ICommand ShowDtCommand
        {
            get
            {
                if (_ShowDtCommand == null)
                {
                    _ShowDtCommand = new RelayCommand2(ShowDt);
                }
                return _ShowDtCommand;
            }
        }

        private void ShowDt()
        {
            consoleLog("Showdt");
            // Logs, then closes with true through the handler that was passed to the constructor.
            PopupClose.Invoke(true);
        }



    }
}
