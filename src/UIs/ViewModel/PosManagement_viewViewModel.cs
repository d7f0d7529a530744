/*
 * Backs the POS management tab, which shows the current and latest versions and whether an update
 * is offered. As each setting changes, it saves auto-login, replay type, play seconds and play
 * count through ConfigUtil. It also launches the update, password-change, customer-center and
 * remote-support actions. Several displayed values are read straight from the shared PosInfo each
 * time, and the others come from backing fields. The main constructor first computes the update
 * status, then hooks the tab refresh delegate so that showing the management tab recomputes it,
 * and last fills the seconds and count lists and restores the saved choices.
 */
using log4net;
using EVTELIN.Properties;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Items;
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using static EVTELIN.Src.Util;

namespace EVTELIN.UIs.ViewModel
{
    public class PosManagement_viewViewModel : ViewModelBase
    {
        #region VARIBLES
        public event PopupOpenHandler ShowPopup;

        private int _SelectedIndex;

        private string _PCposCnt;
        private string _AppPosCnt;
        private string _CurVersion;
        private string _LatestVersion;
        private string _UpdateText;
        private bool _UpdateAvailable;

        /*************표출방식************/
        private int _ReplayType;

        #endregion

        #region CONSTRUCTOR

        public PosManagement_viewViewModel() 
        {
            setUpdStatus();
        }
        /// <summary>
        /// trh is passed by ref because += builds a new delegate, and only through ref does the
        /// caller's own handler field receive it, so the caller's later invocations reach
        /// refreshMntTab.
        /// </summary>
        public PosManagement_viewViewModel(ref TabRefreshHandler trh, PopupOpenHandler openPopup) //new 생성자
        {
            setUpdStatus();

            trh += refreshMntTab;
            SelectedIndex = 0;

            #region Popup관련
            this.ShowPopup += openPopup;
            #endregion

            // Runs last, and its selection setters write playSecond and playCount back into
            // PosInfo and into config.
            loadComboboxItem();
        }

        #endregion

        #region PROPERTIES

        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            set { _SelectedIndex = value; OnPropertyChanged(); }
        }

        public string PCposCnt 
        {
            // The getter reads PosInfo on every call, so raising this property's change shows the
            // current shared count.
            get { return PosInfo.TotalPosCnt; }
            set { _PCposCnt = value;  OnPropertyChanged(); }
        }
        public string AppPosCnt
        {
            get { return PosInfo.TotalAppPosCnt; }
            set { _AppPosCnt = value;  OnPropertyChanged(); }
        }
        public string CurVersion {
            // The current version is fetched from Util.getVersion on each read; the same call
            // feeds the comparison in setUpdStatus.
            get { return Src.Util.getVersion(); }
            set { _CurVersion = value; OnPropertyChanged(); }
        }
        public string LatestVersion {
            get { return PosInfo.LatestVersion; }
            set { _LatestVersion = value; OnPropertyChanged(); }
        }
        public string UpdateText {
            get { return _UpdateText; }
            set{_UpdateText = value; OnPropertyChanged();}
        }
        public bool UpdateAvailable
        {
            get { return _UpdateAvailable; }
            set { _UpdateAvailable = value; OnPropertyChanged(); }
        }
        public bool IsAutoLogin {
            get { return PosInfo.IsAutoLogin; }
            // Updates the shared flag and saves it as "Y" or "N". setUpdStatus reads it back and
            // treats any stored text other than "Y" as false.
            set { PosInfo.IsAutoLogin = value;
                ConfigUtil.SaveConfig(CONFIG_KEY.isAutoLogin, value ? "Y" : "N");
                OnPropertyChanged();
            }
        }

        public int ReplayType
        {
            get
            {
                // Any exception while reading PosInfo, for example when it is null, is handed to
                // App.fnExceptionSendSentry and the view gets 0 instead.
                try
                {
                    return PosInfo.replayType;
                }
                catch (Exception e)
                {
                    App.fnExceptionSendSentry(e);
                    return 0;
                }
            }
            set 
            {
                // Stored in three places: the backing field, the shared PosInfo that the getter
                // reads, and config as the number's text, so 2 is saved as "2".
                _ReplayType = value;
                PosInfo.replayType = value;
                ConfigUtil.SaveConfig(CONFIG_KEY.repeatType, value.ToString());
                OnPropertyChanged(); 
            }
        }

        /// <summary>
        /// 송출 횟수
        /// </summary>
        private List<CountItem> _CountList;
        public List<CountItem> CountList
        {
            get { return _CountList; }
            set { _CountList = value; OnPropertyChanged(); }
        }
        private string _SelectedCount;
        public string SelectedCount
        {
            get { return _SelectedCount; }
            set
            {
                _SelectedCount = value;
                try
                {
                    // int.Parse throws for null, non-numeric text or values beyond int range, and
                    // then playCount falls back to 1. For example, "3" gives 3 but "3회" gives 1.
                    PosInfo.playCount = int.Parse(value);
                }
                catch (Exception e)
                {
                    PosInfo.playCount = 1;
                    App.fnExceptionSendSentry(e);
                }
                // The raw string is saved even when parsing failed, so config keeps exactly what
                // was selected.
                ConfigUtil.SaveConfig(CONFIG_KEY.playCount, value);
                OnPropertyChanged();
            }
        }

        private CountItem _SelectedCountItem;
        public CountItem SelectedCountItem
        {
            get { return _SelectedCountItem; }
            set { _SelectedCountItem = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// 송출 시간
        /// </summary>
        private List<SecondItem> _SecondList;
        public List<SecondItem> SecondList
        {
            get { return _SecondList; }
            set { _SecondList = value; OnPropertyChanged(); }
        }
        private string _SelectedSec;
        public string SelectedSec
        {
            get { return _SelectedSec; }
            set
            {
                _SelectedSec = value;
                try
                {
                    // Same pattern as SelectedCount, with a fallback of 15: "60" gives 60 and an
                    // unparsable value gives 15.
                    PosInfo.playSecond = int.Parse(value);
                }
                catch (Exception e)
                {
                    PosInfo.playSecond = 15;
                    App.fnExceptionSendSentry(e);
                }
                ConfigUtil.SaveConfig(CONFIG_KEY.playSecond, value);
                OnPropertyChanged();
            }
        }

        private SecondItem _SelectedSecItem;
        public SecondItem SelectedSecItem
        {
            get { return _SelectedSecItem; }
            set { _SelectedSecItem = value; OnPropertyChanged(); }
        }

        #endregion

        #region  COMMAND
        ICommand updateCommand;
        public ICommand UpdateCommand
        {
            get
            {
                // Created on first read and cached, so every later read returns the same command
                // instance.
                return updateCommand ?? (updateCommand = new RelayCommand2(() => Update()));
            }
        }
        private void Update()
        {
            Src.Util.doUpdate();
        }
        #endregion

        /// <summary>
        /// Compares versions part by part, so "1.3.0" is newer than "1.2.10". If either string
        /// does not parse, UpdateText and UpdateAvailable keep their earlier values.
        /// </summary>
        private void setUpdStatus()
        {
            Version latestVer;
            Version currentVer;

            // Both strings must parse. For example, latest "1.4.2" against current "1.4.2" is not
            // greater, so the latest-version caption is shown and UpdateAvailable becomes false.
            if (Version.TryParse(Src.Util.PosInfo.LatestVersion, out latestVer) && Version.TryParse(Src.Util.getVersion(), out currentVer))
            {
                if (latestVer > currentVer)
                {
                    UpdateText = Globalization.Message.CAPTION_POSMNT_UPDATE;
                    UpdateAvailable = true;
                }
                else
                {
                    UpdateText = Globalization.Message.CAPTION_POSMNT_USELATESTVER;
                    UpdateAvailable = false;
                }
            }
            else
            {
                Src.Util.consoleLog("PARSE FAILED IN updstatus");
            }

            // Written to PosInfo directly rather than through IsAutoLogin, so nothing is saved
            // back to config and no change is raised for IsAutoLogin.
            Src.Util.PosInfo.IsAutoLogin = (ConfigUtil.LoadConfig(CONFIG_KEY.isAutoLogin) == "Y") ? true : false;
        }

        #region COMMAND
        ICommand _OpenChangePasswordCommand;
        public ICommand OpenChangePasswordCommand
        {
            get
            {
                return _OpenChangePasswordCommand ?? (_OpenChangePasswordCommand = new RelayCommand2(() => OpenChangePassword()));
            }
        }
        private void OpenChangePassword()
        {
            // The popup takes a completion callback. When it runs, Dispatcher.Invoke runs the
            // confirmation popup synchronously on the application's dispatcher thread, whichever
            // thread the callback came from.
            ShowPopup(new Components.Popup.Popup_ChangePassword(() =>
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
                {
                    ShowPopup(new Components.Popup.Popup_CommonTitle(Globalization.Message.MESSAGE_PASSWORDCHANGEDONE));
                }));
            }));
        }
        #endregion

        #region EVENT

        void refreshMntTab(int tabIndex)
        {
            // The refresh delegate is raised for every tab, and only the management tab index
            // recomputes the update status.
            if (tabIndex != (int)TABINDEX.POSMNT_TAB) return;
            setUpdStatus();
        }

        /// <summary>
        /// 표출 방식 combobox item
        /// </summary>
        void loadComboboxItem()
        {
            // Fixed choices from 15 to 120 seconds; Value holds the number text that the
            // SelectedSec setter parses.
            SecondList = new List<SecondItem>()
            {
                new SecondItem(){ SecondString="15초" , Value = "15" },
                new SecondItem(){ SecondString="30초", Value="30" },
                new SecondItem(){ SecondString="60초" , Value = "60" },
                new SecondItem(){ SecondString="90초", Value="90" },
                new SecondItem(){ SecondString="120초" , Value = "120" }
            };

            CountList = new List<CountItem>();
            // i runs from 1 to 5, giving five choices, each with its number as Value.
            for (int i = 1; i < 6; i++)
            {
                CountList.Add(new CountItem { CountString = i.ToString() + "회", Value = i.ToString() });
            }

            //표출시간과 횟수
            if (PosInfo != null)
            {
                //기존 설정된 값이 있을 경우
                SelectedSec = PosInfo.playSecond.ToString();
                // Restoring through the string setters writes the same values back into PosInfo
                // and config. SelectedSecItem and SelectedCountItem are not set in this branch.
                SelectedCount = PosInfo.playCount.ToString();
            }
            else
            {
                //기본 세팅
                SelectedSecItem = SecondList[0];
                // Defaults to the first entries, 15 seconds and 1 play, passed through the string
                // setters so they are parsed and saved like a user choice.
                SelectedSec = SelectedSecItem.Value;

                SelectedCountItem = CountList[0];
                SelectedCount = SelectedCountItem.Value;
            }
        }

        #endregion

        #region COMMAND
        ICommand _CustomerServiceCommand;
        public ICommand CustomerServiceCommand
        {
            get
            {
                return _CustomerServiceCommand ?? (_CustomerServiceCommand = new RelayCommand2(() => CallCustomerService()));
            }
        }
        void CallCustomerService()
        {
            // UseShellExecute lets the shell open the resource value with its registered handler
            // instead of starting it as an executable.
            Process.Start(new ProcessStartInfo { FileName = Properties.Resources.URLCustomerCenter, UseShellExecute = true });
        }

        ICommand _RemoteSupportCommand;
        public ICommand RemoteSupportCommand
        {
            get
            {
                return _RemoteSupportCommand ?? (_RemoteSupportCommand = new RelayCommand2(() => CallRemoteSupport()));
            }
        }
        void CallRemoteSupport()
        {
            string exe = "rslauncher.exe";
            string dir = AppDomain.CurrentDomain.BaseDirectory;

            var process = new Process();
            // Output is redirected and drained unread, so the launcher never blocks on a full
            // pipe; the process is not waited on.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Launches RemoteCall\rslauncher.exe under the application's base directory, with that
            // directory also used as the working directory.
            process.StartInfo.FileName = System.AppDomain.CurrentDomain.BaseDirectory + "\\RemoteCall\\" + exe;
            process.StartInfo.Verb = "runas";
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }
        #endregion


    }
}
