/*
 * Holds the POS's shared runtime state: personalization values loaded from configuration,
 * merchant, membership and session fields, and the list of configured printers. Two state flags
 * raise SmartOrderStateChanged and DeliveryStateChanged only when their value actually changes.
 * AddPrinter, EditPrinter and DeletePrinter change SavedPrinterList and then write the full list
 * of printer settings as JSON under the printerList key. SyncPrinterWithConfig adds entries read
 * from that key without writing anything back, so loading does not rewrite the file.
 */
using Newtonsoft.Json;
using EVTELIN.Globalization;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Printing.Printer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EVTELIN.Src.Dto {
    class PosInfo {
        #region FIELD
        /// <summary>
        /// These defaults, 0, 1 and 15, equal the fallbacks ConfigUtil uses when the stored values
        /// do not parse.
        /// </summary>
        public int replayType { get; set; } = 0;
        public int playCount { get; set; } = 1;

        public int playSecond { get; set; } = 15;

        /// <summary>
        /// Backing fields let the state setters compare old and new values before raising their
        /// events.
        /// </summary>
        private bool _isSmartOrderState = false;
        private bool _isDeliveryState = false;
        #endregion
        #region PROPERTY
        public string Locale { get; set; } = "ko-KR";
        public bool IsOskAvailable { get; set; }= false;
        /// <summary>
        /// ConfigUtil replaces this false initializer with true when the SerialForceClosable key is
        /// absent.
        /// </summary>
        public bool IsSerialPortForceClosable { get; set; }= false;
        /// <summary>
        /// Order matters: EditPrinter and DeletePrinter address printers by index, and the saved
        /// JSON keeps this order.
        /// </summary>
        public List<PrinterBase> SavedPrinterList { get; set; } = new List<PrinterBase>();
        public string ComName { get; set; } = string.Empty;
        public string ComBizNo { get; set; } = string.Empty;
        public string ComOwName { get; set; } = string.Empty;
        public string ComTelNo { get; set; } = string.Empty;
        public string ComAddr { get; set; } = string.Empty;


        public PosInfo()
        {
        }

        /// <summary>
        /// 스탬프사용최소금액
        /// </summary>
        public int StampCompCnt { get; set; }

        /// <summary>
        /// 고정코드
        /// </summary>
        public string FixedCode { get; set; }

        /// <summary>
        /// 멤버스종류
        /// </summary>
        public string MmbsType { get; set; }

        /// <summary>
        /// 전체 사용POS수
        /// </summary>
        public string TotalPosCnt { get; set; }

        /// <summary>
        /// 전체 App사용POS수
        /// </summary>
        public string TotalAppPosCnt { get; set; }

        /// <summary>
        /// 세션ID
        /// </summary>
        public string SessionID { get; set; }

        public string OnSessionID { get; set; }

        /// <summary>
        /// 암호화키
        /// </summary>
        public string EncKey { get; set; }

        public string OnEncKey { get; set; }

        /// <summary>
        /// 포인트적립률
        /// </summary>
        public double PointSaveRate { get; set; }

        /// <summary>
        /// 최소사용포인트
        /// </summary>
        public int MinUsePoint { get; set; }

        /// <summary>
        /// 포인트유효기간(일)
        /// </summary>
        public int PointExpDay { get; set; }

        /// <summary>
        /// 스탬프적립타입
        /// </summary>
        public string StampSaveType { get; set; }

        /// <summary>
        /// 스탬프적립조건금액(건)
        /// </summary>
        public int StampSaveConValue { get; set; }

        /// <summary>
        /// 최신버전 정보
        /// </summary>
        public string LatestVersion { get; set; }

        /// <summary>
        /// 가맹점명
        /// </summary>
        public string affName { get; set; }

        /// <summary>
        /// 가맹점주소
        /// </summary>
        public string affAddr { get; set; }

        /// <summary>
        /// 가맹점 사업자번호
        /// </summary>
        public string Bizno { get; set; }

        public string affTelNo { get; set; }

        /// <summary>
        /// 대표자명
        /// </summary>
        public string affOwName { get; set; }

        /// <summary>
        /// 가맹점일련번호
        /// </summary>
        public int affSeq { get; set; }

        /// <summary>
        /// 가맹점고유번호
        /// </summary>
        public string AffNo { get; set; }

        /// <summary>
        /// 공지사항 유무
        /// </summary>
        public string isNotice { get; set; }

        /// <summary>
        /// 공지사항 시퀀스
        /// </summary>
        public string noticeSeq { get; set; }

        /// <summary>
        /// 팝업글
        /// </summary>
        public string popContent { get; set; }

        /// <summary>
        /// 스탬프적립방법(AUTO/SEMIAUTO/MANUAL)
        /// </summary>
        public string StampIssueType { get; set; }

        /// <summary>
        /// QR문자열
        /// </summary>
        public string qrString { get; set; }

        /// <summary>
        /// 결재타입
        /// </summary>
        public string payType { get; set; }

        /// <summary>
        /// POS 일련 번호
        /// </summary>
        public string DeviceID { get; set; }
        /// <summary>
        /// POS 임시 일련 번호
        /// </summary>
        public string TempDeviceID { get; set; }

        public bool IsRegistered { get; set; }

        public bool IsAutoLogin { get; set; }
        public string LoginPW { get; set; }

        public bool IsSmartOrderMerchant { get; set; }
        public bool IsOnSmartOrderMerchant { get; set; }

        public string ShowDate { get; set; }

        public event EventHandler SmartOrderStateChanged;

        /// <summary>
        /// Setting the current value again raises nothing. On a change the field is updated first
        /// and the event fires on the setting thread with EventArgs.Empty, so handlers read the
        /// property to get the new state.
        /// </summary>
        public bool IsSmartOrderState
        {
            get { return _isSmartOrderState; }
            set
            {
                if (_isSmartOrderState != value)
                {
                    _isSmartOrderState = value;
                    OnSmartOrderStateChanged(value);
                }
            }
        }

        public event EventHandler DeliveryStateChanged;

        /// <summary>
        /// Follows the same change-only rule as IsSmartOrderState, for DeliveryStateChanged.
        /// </summary>
        public bool IsDeliveryState
        {
            get { return _isDeliveryState; }
            set
            {
                if (_isDeliveryState != value)
                {
                    _isDeliveryState = value;
                    OnDeliveryStateChanged(value);
                }
            }
        }

        #endregion

        /// <summary>
        /// The newState argument is not passed on; handlers receive only the sender.
        /// </summary>
        protected virtual void OnSmartOrderStateChanged(bool newState)
        {
            SmartOrderStateChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDeliveryStateChanged(bool newState)
        {
            DeliveryStateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilt on every access as a new list of each printer's Setting in list order;
        /// LoadPersonalizationPosSettings deserializes this shape back as a List of PrinterSetting.
        /// </summary>
        List<PrinterSetting> _Settings => SavedPrinterList.ConvertAll(x => x.Setting);

        /// <summary>
        /// Has no duplicate check, unlike SyncPrinterWithConfig: adding a port already listed gives
        /// two entries, and both are saved.
        /// </summary>
        public void AddPrinter(PrinterSetting setting) {
            SavedPrinterList.Add(PrinterFactory.CreatePrinter(setting));
            ConfigUtil.SaveConfig(CONFIG_KEY.printerList, JsonConvert.SerializeObject(_Settings));
        }

        /// <summary>
        /// The outgoing printer's KeepProcessing is cleared before it is replaced; an index outside
        /// the list throws ArgumentOutOfRangeException before anything is saved.
        /// </summary>
        public void EditPrinter(PrinterSetting setting, int index) {
            SavedPrinterList[index].KeepProcessing = false;
            SavedPrinterList[index] = PrinterFactory.CreatePrinter(setting);
            ConfigUtil.SaveConfig(CONFIG_KEY.printerList, JsonConvert.SerializeObject(_Settings));
        }

        /// <summary>
        /// Follows the same order as EditPrinter (clear KeepProcessing, remove, then save the
        /// remaining settings); later printers shift down one index.
        /// </summary>
        public void DeletePrinter(int index) {
            SavedPrinterList[index].KeepProcessing = false;
            SavedPrinterList.RemoveAt(index);
            ConfigUtil.SaveConfig(CONFIG_KEY.printerList, JsonConvert.SerializeObject(_Settings));
        }

        /// <summary>
        /// Adds a saved printer unless one with the same port (COM, LPT or USB) or driver name is
        /// already listed; an empty port or driver, or a null setting, is ignored.
        /// </summary>
        public void SyncPrinterWithConfig(PrinterSetting setting) {
            if (setting != null) {
                // The two connector checks are exclusive, so at most one branch runs. The first
                // saved entry for a port or driver wins, so a second COM3 entry with another baud
                // rate is dropped. Matching uses exact, case-sensitive string equality.
                if(setting.connectorType != ConnectorType.DRIVER) {
                    if (string.IsNullOrEmpty(setting.PrinterPort)) { return; }
                    if (!SavedPrinterList.Any(x => x.Setting.PrinterPort == setting.PrinterPort)) {
                        SavedPrinterList.Add(PrinterFactory.CreatePrinter(setting));
                    }
                }
                if(setting.connectorType == ConnectorType.DRIVER) {
                    if (string.IsNullOrEmpty(setting.PrinterDriver)) { return; }
                    if (!SavedPrinterList.Any(x => x.Setting.PrinterDriver == setting.PrinterDriver)) {
                        SavedPrinterList.Add(PrinterFactory.CreatePrinter(setting));
                    }
                }
            }
        }
    }
}
