/*
 * Static helpers and shared state for the POS app. They hold the current POS info, session ids and
 * flags, a shared print manager and the date type list. `init` has to run first: it loads personal
 * settings, fills `DateTypeList` and builds `UserAgent` from `getVersion`. The rest covers logging
 * through log4net and debug output, and formatting of dates, phone numbers and amounts. It also
 * restarts the process after a logout API call, parses cause JSON into message text and
 * form-encodes name/value pairs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Dto;
using EVTELIN.Src.Printing;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows;
using EVTELIN.Globalization;
using System.Diagnostics;
using EVTELIN.Src.Items;
using System.Net.NetworkInformation;
using EVTELIN.Src.ApiObjects.Res;
using System.Collections.Specialized;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.Exceptions;
using EVTELIN.Src.ApiObjects;
using EVTELIN.Src.DllApiObject;

namespace EVTELIN.Src
{
    internal class Util
    {
        /// <summary>
        /// The log4net logger is named after the declaring type, found by reflection.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region 공용 변수
        /// <summary>
        /// Set only in init, and null until that runs.
        /// </summary>
        public static string UserAgent { get; private set; }
        internal static PosInfo PosInfo { get; set; }
        internal static string SESSIONID { get; set; }
        internal static string ONSESSIONID { get; set; }
        public static bool isRestarted = false;
        public static String TempPrice = "";
        public static string installmentTemp = "";

        public static bool justLogon = true;
        #endregion

        /// <summary>
        /// Created with the class and shared by every caller, including `JSHandler`'s print
        /// methods.
        /// </summary>
        public static PrintManager printManager = new PrintManager();

        public static List<DateTypeItem> DateTypeList;

        public static void init()
        {
            ConfigUtil.LoadPersonalizationPosSettings();

            // Three entries, D, M and Y, each with a display caption and a format pattern. The
            // patterns are 8, 6 and 4 characters long, lengths that ConvertToDateString(source,
            // format) handles.
            DateTypeList = new List<DateTypeItem>(){
                new DateTypeItem(){DateType="D",Value=Message.CAPTION_DATETYPE_D, DateTypeString= "yyyyMMdd"},
                new DateTypeItem(){DateType="M",Value=Message.CAPTION_DATETYPE_M, DateTypeString="yyyyMM"},
                new DateTypeItem(){DateType="Y",Value=Message.CAPTION_DATETYPE_Y, DateTypeString="yyyy"},
            };

            // The OS part is the platform name followed directly by the OS version, with no
            // separator between them.
            UserAgent = string.Format("sellebex.info pcpos/{0} (windows/{1}) PC",
                getVersion(), Environment.OSVersion.Platform.ToString() + Environment.OSVersion.Version.ToString());
        }

        #region appID 얻기
        /**
         * RSA 스크램블 적용
         */
        public static string getAppID()
        {
            // The current local time is written as year, 'M', month, 'O', day, 'D', hour, 'N',
            // minute, 'P', second, with the quoted letters kept literally. That text is then
            // passed to `EncUtill`.
            string plain = DateTime.Now.ToString("yyyy'M'MM'O'dd'D'HH'N'mm'P'ss");
            return EncUtill.getRSAEncStringByChilkat(plain);
        }
        #endregion;

        #region 버전 읽기
        // Getting the application version information
        public static string getVersion()
        {
            Assembly assem = Assembly.GetExecutingAssembly();
            String Location = assem.Location;

            // The version is read from the executing assembly's file. It is reported as
            // major.minor.build, so the revision part is dropped. With no file version, the fixed
            // "2.4.4" is returned.
            FileVersionInfo fi = FileVersionInfo.GetVersionInfo(Location);
            string rtStr = string.Empty;
            if (!string.IsNullOrEmpty(fi.FileVersion))
                rtStr = string.Format("{0}.{1}.{2}", fi.FileMajorPart, fi.FileMinorPart, fi.FileBuildPart);
            else
                rtStr = "2.4.4";

            return rtStr;
        }
        #endregion

        public static void doUpdate()
        {
            Debug.WriteLine("do update");
            // The updater is started by its bare file name before the current program is ended
            // through KillProgram.
            Process.Start("Updater.exe");

            ((PosMain)Application.Current.MainWindow).KillProgram("");
        }

        #region 로그 함수 재정의

        public static void consoleLog(String msg)
        {
            Debug.WriteLine(msg);
            // Each message goes both to the debugger output and to log4net at Debug level.
            Log.Debug(msg);
        }

        public static void consoleLog(Exception msg)
        {
            Debug.WriteLine(msg.Message);
            // Logs the exception's message at Error level, with the exception attached so its
            // stack trace is kept.
            Log.Error(msg.Message, msg);
        }
        #endregion

        #region Datetime 스트링을 표시용 스트링으로 변환 

        public static string ConvertToDateString(string source)
        {
            if (String.IsNullOrEmpty(source) == true)
            {
                return "";
            }

            // Only 12-character input is parsed, as yyyyMMddHHmm, and rewritten as "yyyy.MM.dd
            // HH:mm". Other lengths come back unchanged. Twelve characters that are not a valid
            // date make ParseExact throw FormatException.
            if (source.Length != 12)
            {
                return source;
            }

            return DateTime.ParseExact(source, "yyyyMMddHHmm", null).ToString("yyyy.MM.dd HH:mm");
        }

        public static string ConvertToDateString(string source, string formatString)
        {
            if (String.IsNullOrEmpty(source))
            {
                return "";
            }

            if (!String.IsNullOrEmpty(source) && source.ContainsAny(":", ".", "-"))//이미 날짜양식이면
            {
                return source;
            }

            String tmpFormatter;
            // The pattern is picked by length: 14 gives yyyyMMddHHmmss, 12 gives yyyyMMddHHmm, 8
            // gives yyyyMMdd, 6 gives yyyyMM and 4 gives yyyy. The parsed value is then written
            // with `formatString`. Any other length is returned as it is, and digits of a matched
            // length that do not form a date throw FormatException.
            if (source.Length == 14)
            {
                tmpFormatter = "yyyyMMddHHmmss";
            }
            else if (source.Length == 12)
            {
                tmpFormatter = "yyyyMMddHHmm";
            }
            else if (source.Length == 8)
            {
                tmpFormatter = "yyyyMMdd";
            }
            else if (source.Length == 6)
            {
                tmpFormatter = "yyyyMM";
            }
            else if (source.Length == 4)
            {
                tmpFormatter = "yyyy";
            }
            else//해당하지 않으면  원래값 반환
            {
                return source;
            }

            return DateTime.ParseExact(source, tmpFormatter, null).ToString(formatString);
        }

        #endregion

        #region 전화번호 문자열 입력있으면 - 넣어서 반환하는 함수

        public static String GetTelNoFormattedString(string inputString)
        {
            if (String.IsNullOrEmpty(inputString) == true)
            {
                return "";
            }

            // Dashes are inserted into a string that is already one character longer. Ten
            // characters "0123456789" become "012-345-6789", and eleven "01234567890" become
            // "012-3456-7890". Any other length is returned without dashes.
            if (inputString.Length == 10)
            {
                inputString = inputString.Insert(3, "-");
                inputString = inputString.Insert(7, "-");
            }
            else if (inputString.Length == 11)
            {
                inputString = inputString.Insert(3, "-");
                inputString = inputString.Insert(8, "-");
            }

            return inputString;
        }

        #endregion

        #region 입력 받은 스트링을 숫자로 바꾸고, 숫자로 바꾸지 못한 경우 입력받은 문자를 그대로 반환
        
        public static string InsertComma(string inputText)
        {
            long value;
            // Only text that parses as a whole long is reformatted, with group separators and no
            // decimals in the current culture. For example, "1234567" gives "1,234,567". Text that
            // already contains a comma does not parse, so it is returned unchanged.
            if (long.TryParse(inputText, out value))
            {
                return String.Format("{0:n0}", value);
            }

            return inputText;
        }

        #endregion

        #region 스트링을 받아서 int로 반환

        public static int ConvertToInt(string source)
        {
            int returnValue = 0;
            try
            {
                // A null, empty, non-numeric or out-of-range string throws here. The catch logs
                // the stack trace and returns 0, so callers cannot tell a failure from a real 0.
                returnValue = int.Parse(source);
            }
            catch (Exception e)
            {
                consoleLog(e.StackTrace ?? "");
                return 0;
            }

            return returnValue;
        }

        #endregion


        /// <summary>
        /// 출력하기 위해 현재 날짜 시간을 문자열로 반환
        /// </summary>
        /// <returns></returns>
        public static string getCurrentDateStringForPrint()
        {
            // Uses the local time with the same "yyyy/MM/dd HH:mm:ss" pattern the receipt JSON is
            // parsed with.
            return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        }

        /// <summary>
        /// The approval date as given; with no date the time of printing is used.
        /// </summary>
        public static string getDateStringForPrint(string dateString)
        {
            if (String.IsNullOrEmpty(dateString) == true)
            {
                return getCurrentDateStringForPrint();
            }


            return dateString;
        }

        // string에 포함된 , 문자를 제거
        public static string removeComma(string value)
        {

            string[] stringArray = null;
            string returnValue = null;

            // Splitting on ',' and joining the pieces drops every comma, so "1,234,000" becomes
            // "1234000". A null value throws NullReferenceException.
            stringArray = value.Split(',');

            for (int i = 0; i < stringArray.Length; i++)
            {
                returnValue = returnValue + stringArray[i];
            }

            return returnValue;
        }

        //조회 시작 날짜, 끝날짜 
        public static int checkDateValidation(DateTime startDate, DateTime endDate, int selectmode)
        {
            //시작날짜가 끝날짜보다 더 큰 날짜로 지정될 시, 
            if (startDate > endDate)
            {
                // Returns 1 when the range is reversed. In mode 0 it returns 2 when end minus 31
                // days is still after start, so a span of exactly 31 days passes and anything
                // longer does not. Time of day counts in that comparison. Other modes check only
                // the order, and 0 means valid.
                return 1;
            }

            switch (selectmode)
            {
                case 0: //월간 통계와 당일통계는 최대 31일이라는 제한을 둠
                    //종료날짜 -31 > 시작날짜 
                    if (endDate.AddDays(-31) > startDate)
                    {
                        return 2;
                    }
                    break;
            }
            return 0;
        }

        public static String getInstallmentCaptionString(String installment)
        {
            String installmentCaptionString = Message.CAPTION_PAYINFULL;

            // "0" and "00" keep the pay-in-full caption. Other text is parsed, so "03" becomes "3"
            // plus the month caption. Null or non-numeric input leaves the parsed value at 0 and
            // gives "0" plus the month caption.
            if (!"00".Equals(installment) && !"0".Equals(installment))
            {
                int.TryParse(installment, out int installmentPeriod);
                installmentCaptionString = installmentPeriod.ToString() + Message.CAPTION_MONTHCOUNT;
            }

            return installmentCaptionString;
        }


        public static void RestartForLogout()
        {
            consoleLog("RestartForLogout");
            // DLL listening stops before the logout request is built. `PosInfo` must be non-null
            // here, or reading `FixedCode` throws.
            DllHandler.Instance.StopListeningDll();

            //Logout_Req
            Logout_Req request = new Logout_Req();
            request.fixedCode = PosInfo.FixedCode;

            try
            {
                // The logout call is started from the UI thread. Its response handler marshals
                // back there too, because it disposes the three browsers and reaches the main
                // window.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                {
                APICaller.SendCallAsync<Common_Res>(APIName.API_LOGOUT, request,
                        (res) =>
                        {
                            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                            {
                                ((PosMain)Application.Current.MainWindow).Browser.DisposeBrowser();
                                ((PosMain)Application.Current.MainWindow).Browser2.DisposeBrowser();
                                ((PosMain)Application.Current.MainWindow).Browser3.DisposeBrowser();

                            // The POS info is reset, then a new copy of the program starts with
                            // the "RESTART" argument before the current process is killed.
                            PosInfo = new PosInfo();

                            Process.Start(Application.ResourceAssembly.Location, "RESTART");
                                ((PosMain)Application.Current.MainWindow).KillProgram("LogOut");
                            }));
                    }, "abnormal");
                }));
        }
            catch (Exception ex)
            {
                // Exceptions thrown while the dispatch runs are reported here, not rethrown.
                App.fnExceptionSendSentry(ex);
            }
        }

        public static void RestartForLogout(bool dummy)
        {
            // The argument is ignored and the parameterless overload runs.
            RestartForLogout();
        }

      
        public static bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        public static bool parseCauseData(string causeStr, out string code, out string msg)
        {
            if (causeStr == null || causeStr == "")
            {
                code = "";
                msg = "";
                return false;
            }
            else
            {
                // Invalid JSON makes `DeserializeObject` throw, and nothing here catches it. The
                // JSON literal null yields a null cause, which takes the false branch. On true,
                // `code` and `msg` can still be null if the JSON lacks those fields.
                Cause cause = JsonConvert.DeserializeObject<Cause>(causeStr);
                if (cause != null)
                {
                    code = cause.code;
                    msg = cause.message;
                    return true;
                }
                else
                {
                    code = "";
                    msg = "";
                    return false;
                }
            }
        }

        public static string getCauseMsgStr(string code, string msg)
        {
            if ((code != null) && (msg != null))
            {
                // Puts the message on a new line with the code in brackets, so code "E1" and msg
                // "Fail" give "\nFail(E1)". If either is null the result is an empty string.
                string causeMsg = "\n" + msg + "(" + code + ")";
                return causeMsg;
            }
            else
            {
                return "";
            }
        }

        public static string parseCauseMsg(string causeStr)
        {
            string code, msg;
            // Empty or null input and a null cause both give an empty string. A null code or
            // message inside a parsed cause also ends up as an empty string through
            // getCauseMsgStr.
            bool result = parseCauseData(causeStr, out code, out msg);
            if (result == true)
            {
                return getCauseMsgStr(code, msg);
            }
            else
            {
                return "";
            }
        }

        public static string ToFormEncodedString(NameValueCollection nvc)
        {
            StringBuilder sb = new StringBuilder();
            // Enumerating a `NameValueCollection` yields its keys, and `nvc[key]` joins multiple
            // values for a key with commas. `Uri.EscapeDataString` percent-encodes spaces as %20,
            // so {a: "x y", b: "1"} gives "a=x%20y&b=1". A null key or value makes
            // `EscapeDataString` throw `ArgumentNullException`.
            foreach (string key in nvc)
            {
                if (sb.Length > 0)
                    sb.Append("&");
                sb.Append(Uri.EscapeDataString(key));
                sb.Append("=");
                sb.Append(Uri.EscapeDataString(nvc[key]));
            }
            return sb.ToString();
        }
    }
}
