/*
 * Sends form-encoded POST requests to the API server and routes each result both to the UI and to
 * the caller. SendCallAsync and SendOnCallAsync first validate the request and show a loading
 * popup. Then, on a thread-pool thread, they stamp the static APPKEYID and device fields, attach a
 * SESSION cookie, and post to a URL that GetApiTargetUri or GetApiTargetOnUri builds from
 * Api_Resources. The reply is first read as Common_Res to choose between the keep-alive timers and
 * an error popup on the main window. It is then read again as the caller's type T for the
 * callback. Transport failures are turned into HS or WES codes by the two mapping methods.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Specialized;
using System.Threading;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Newtonsoft.Json;
using EVTELIN.Globalization;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN;
using System.Resources;
using EVTELIN.Resources;
using EVTELIN.Properties;

namespace EVTELIN.Src.Comn
{
    /// <summary>
    /// The API caller.
    /// </summary>
    public sealed class APICaller
    {
        /// <summary>
        /// POST 파라미터
        /// </summary>
        public static string APPKEYID { get; set; } = string.Empty;

        /// <summary>
        /// 통신 대기시간
        /// </summary>
        private static int timeOut = 30000;

        /// <summary>
        /// Api 접속 대상 조회를 위한 Resource
        /// </summary>
        private static readonly ResourceManager apiSource = EVTELIN.Resources.Api_Resources.ResourceManager;

        /// <summary>
        /// Api 결과 코드 조회를 위한 Resource
        /// </summary>
        public static readonly ResourceManager resultCode = EVTELIN.Resources.Api_ResultCode.ResourceManager;

        /// <summary>
        /// Single shared instance, created once by this static field initializer.
        /// </summary>
        private static readonly APICaller instance = new APICaller();

        /// <summary>
        /// An explicit static constructor, even an empty one, makes C# initialize the static fields
        /// when the type is first used, not at an earlier moment the runtime may pick.
        /// </summary>
        static APICaller()
        { }

        /// <summary>
        /// The private constructor keeps other code from creating more instances. Every member used
        /// to make calls is static, so the instance itself carries no state.
        /// </summary>
        private APICaller()
        { }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static APICaller Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Sends the call async.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="args">Arguments.</param>
        /// <param name="apiCallBack">API call back.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static void SendCallAsync<T>(APIName name, EVTELIN.Src.ApiObjects.Comn.ComnVO args, Action<T> apiCallBack, string strFlag = "")
        {
            // Only requests that pass checkValidate go any further. On failure nothing is sent, no
            // popup appears and the callback is never called.
            if (ValidationUtil.checkValidate(args))
            {
                // Passing "abnormal" suppresses the loading popup. Every later close on this path
                // checks the same flag, so showing and closing stay paired.
                if (strFlag != "abnormal") UiUtill.showLoadingPopup();

                // The request runs on a thread-pool thread, so the caller returns at once. UI work
                // below goes through the dispatcher, but the final callback is invoked directly on
                // this worker thread.
                ThreadPool.QueueUserWorkItem(delegate
                {
                    // Thread-pool threads do not take the UI thread's culture. Setting it here
                    // makes resource lookups such as Message.ERROR_SERVERCONNECTIONFAILED come
                    // back in the POS locale.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Util.PosInfo.Locale);
					// Declared outside the try block so the body received there can be
					// deserialized again as T after the error handling.
					string strBody = string.Empty;

                    Common_Res res;
                    try
                    {
                        // For every call except API_REQ_APPINFO, the caller's appKeyID is
                        // overwritten with the static APPKEYID and deviceID is set to "dummy".
                        if (name != APIName.API_REQ_APPINFO)
                        {
                            Util.consoleLog("current APPKEYID ::: " + APPKEYID);
                            args.appKeyID = APPKEYID;
                            args.deviceID = "dummy";
                        }

                        // This has to come after the block above so that login and both QR calls
                        // end up with the value from EncUtill instead of "dummy". tempDeviceID is
                        // set only for these three calls.
                        if (name == APIName.API_LOGIN || name == APIName.API_QR_OPEN || name == APIName.API_QR_REOPEN)
                        {
                            args.deviceID = EncUtill.getRSAEncStringByChilkat(Util.PosInfo.DeviceID);
                            args.tempDeviceID = EncUtill.getRSAEncStringByChilkat(Util.PosInfo.TempDeviceID);
                        }

                        // The form collection is built only after all overwrites, so it carries
                        // the final field values.
                        NameValueCollection reqParam = args.ToNameValueCollection();

                        // The OR adds TLS 1.2 to whatever protocols are already enabled. This is a
                        // process-wide setting and affects every later request.
                        ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                        Util.consoleLog("ServicePointManager.SecurityProtocol ::: TLS 1.2");

                        // A new client is made for each call, using the shared timeOut value.
                        PaitenceWebClient wc = new PaitenceWebClient(timeOut);
                        // The session is sent as a cookie named SESSION holding SessionID, or an
                        // empty string when that is null. The cookie text is written straight into
                        // the Cookie header.
                        if (Util.PosInfo != null)
                        {
                            Cookie myCook = new Cookie("SESSION", Util.PosInfo.SessionID ?? "");
                            myCook.Path = "/fixedtagAppPos/";
                            myCook.Secure = true;
                            myCook.HttpOnly = true;
                            Util.consoleLog("COOKIE VAL ::: " + myCook.Name);
                            wc.Headers.Add(HttpRequestHeader.Cookie, myCook.ToString());
                        }

                        wc.Headers.Add(HttpRequestHeader.UserAgent, Util.UserAgent);

                        // The URL is the base address for Target_Run followed by the path stored
                        // under this API name.
                        string uriString = GetApiTargetUri(name);
                        Util.consoleLog("uriString :: " + uriString);

                        // UploadValues sends the collection as the POST form body and blocks until
                        // a reply arrives. HTTP error statuses arrive as a WebException, which is
                        // handled below.
                        byte[] responsebytes = wc.UploadValues(uriString, "POST", reqParam);
                        strBody = Encoding.UTF8.GetString(responsebytes);

                        Util.consoleLog("APICALLER RESPONSE :: " + strBody);

                        // This parse only reads the shared result fields. If the body is not JSON
                        // of that shape, the exception lands in the general catch with code "1".
                        res = JsonConvert.DeserializeObject<Common_Res>(strBody);
                        // Any successful call other than logout starts the keep-alive on the main
                        // window. A successful logout stops it and the DllExt timer instead.
                        // Invoke waits until the UI thread has run the delegate.
                        if (isSuccess(res.resultCode))
                        {
                            if (name != APIName.API_LOGOUT)
                            {
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {                                    
                                    ((PosMain)Application.Current.MainWindow).startAlive(); 
                                }));                                
                            }
                            else if (name == APIName.API_LOGOUT)
                            {
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {
                                    ((PosMain)Application.Current.MainWindow).stopAlive();  
                                    ((PosMain)Application.Current.MainWindow).DllExtTimerStop();
                                }));
                            }
                        }
                        else 
                        {
                            // The server's cause text is appended to resultMsg only when a result
                            // code is present and cause exists, so the popup shows both.
                            if (!string.IsNullOrEmpty(res.resultCode))
                            {
                                if (res.cause != null)
                                {
                                    res.resultMsg = res.resultMsg + Util.getCauseMsgStr(res.cause.code, res.cause.message);
                                }
                            }

                            // Parameter errors reported by the server are only logged. They change
                            // neither the popup nor the flow.
                            if (!string.IsNullOrEmpty(res.fieldName))
                            {
                                Util.consoleLog("Req Param Error : fieldName = " + res.fieldName);
                            }
                            if (!string.IsNullOrEmpty(res.fieldValue))
                            {
                                Util.consoleLog("Req Param Error : fieldValue = " + res.fieldValue);
                            }

                            // For login-required or duplicated-login codes from RCNAME, the popup
                            // runs Util.RestartForLogout when it is dismissed.
                            if (RCNAME.LOGIN_REQUIRED.GetCode().Equals(res.resultCode) || RCNAME.LOGIND_DUPLICATED.GetCode().Equals(res.resultCode))
                            {
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {                                    
                                    ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode, Util.RestartForLogout);
                                }));
                            }
                            else if (name == APIName.API_REQ_APPINFO)
                            {
                                // A failed app-info request shows a popup whose confirmation ends
                                // the program through KillProgram.
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {
                                    ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode, isConfirmed => ((PosMain)Application.Current.MainWindow).KillProgram(""));
                                }));
                            }
                            else
                            {
                                // There is no return on this failure path, so flow goes on to
                                // close the loading popup. The callback then receives the failed
                                // response as T, and callers must check resultCode themselves.
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {
                                    ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode);
                                }));
                            }                            
                        }
                    }
                    catch (WebException we)
                    {
						// The exception is passed to App.fnExceptionSendSentry before being
						// logged.
						App.fnExceptionSendSentry(we);
                        Util.consoleLog("WebException in sendcall ::: ");
                        Util.consoleLog(we);
                        // This initial value is replaced by one of the two mappings below.
                        string errorCode = "WE001";

                        // With an HTTP response, the status code is mapped: for example, 503
                        // becomes "HS007". Without one, the transport status is mapped: for
                        // example, Timeout becomes "WES014".
                        HttpWebResponse httpWebResponse = we.Response as HttpWebResponse;
                        if (httpWebResponse != null)
                        {
                            Console.WriteLine(string.Format("HTTP Status Code: {0}", httpWebResponse.StatusCode));
                            errorCode = GetCodeFromHttpStatusCode(httpWebResponse.StatusCode);
                        }
                        else
                        {
                            Console.WriteLine(string.Format("WebException: {0}", we.Status));
                            errorCode = GetCodeFromWebExceptionStatus(we.Status);
                        }

                        // A failed login whose Login_Req has loginType "U" ends quietly. The
                        // loading popup is closed, but no error popup appears and no callback is
                        // made.
                        if (name == APIName.API_LOGIN && ((Login_Req)args).loginType == "U")
                        {
                            if (strFlag != "abnormal") UiUtill.closeLoadingPopup();

                            return;
                        }

                        // The popup always shows the generic connection-failure text. The mapped
                        // code carries the detail.
                        res = new Common_Res { resultCode = errorCode, resultMsg = Message.ERROR_SERVERCONNECTIONFAILED };

                        // Closing the loading popup and showing the error happen together on the
                        // UI thread.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                        {
                            if (strFlag != "abnormal") UiUtill.closeLoadingPopup();

                            ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode);
                        }));

                        // Returning here means the callback is never called for transport
                        // failures. The caller learns of them only through the popup.
                        return;
                    }
                    catch (Exception e)
                    {
						// Any other exception thrown in the try block, such as a parse failure,
						// gets the fixed code "1" and the same popup.
						App.fnExceptionSendSentry(e);
                        Util.consoleLog("Exception in sendcall ::: ");
                        Util.consoleLog(e);

                        res = new Common_Res { resultCode = "1", resultMsg = Message.ERROR_SERVERCONNECTIONFAILED };

                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                        {
                            if (strFlag != "abnormal") UiUtill.closeLoadingPopup();
                            ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode);
                        }));

                        // As with WebException, the callback is skipped.
                        return;
                    }

                    // Reached after a success and after a failure the server reported, but not
                    // after an exception.
                    if (strFlag != "abnormal") UiUtill.closeLoadingPopup();

                    // A null callback is allowed. The callback runs outside the try block, so
                    // exceptions it throws are not caught here.
                    if (apiCallBack != null)
                        apiCallBack(JsonConvert.DeserializeObject<T>(strBody));
                });
            }
        }

        /// <summary>
        /// Follows the same flow as SendCallAsync, but uses the On_Target_Run server and the
        /// OnSessionID cookie. Server-reported login and general failures close the loading popup
        /// and call back right away, then return.
        /// </summary>
        public static void SendOnCallAsync<T>(APIName name, EVTELIN.Src.ApiObjects.Comn.ComnVO args, Action<T> apiCallBack, string strFlag = "")
        {
            if (ValidationUtil.checkValidate(args))
            {
                if (strFlag != "abnormal") UiUtill.showLoadingPopup();

                ThreadPool.QueueUserWorkItem(delegate
                {
                    // Sets the locale on the worker thread for the same reason as in
                    // SendCallAsync.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Util.PosInfo.Locale);
					string strBody = string.Empty;

                    Common_Res res;
                    try
                    {
                        // The fields are overwritten in the same order as in SendCallAsync, and
                        // for the same reason.
                        if (name != APIName.API_REQ_APPINFO)
                        {
                            Util.consoleLog("current APPKEYID ::: " + APPKEYID);
                            args.appKeyID = APPKEYID;
                            args.deviceID = "dummy";
                        }

                        if (name == APIName.API_LOGIN || name == APIName.API_QR_OPEN || name == APIName.API_QR_REOPEN)
                        {
                            args.deviceID = EncUtill.getRSAEncStringByChilkat(Util.PosInfo.DeviceID);
                            args.tempDeviceID = EncUtill.getRSAEncStringByChilkat(Util.PosInfo.TempDeviceID);
                        }

                        NameValueCollection reqParam = args.ToNameValueCollection();

                        // Plain assignment replaces the process-wide protocol set with TLS 1.2
                        // alone. This also affects later SendCallAsync requests, whose OR then
                        // adds to this value.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        PaitenceWebClient wc = new PaitenceWebClient(timeOut);
                        if (Util.PosInfo != null)
                        {
                            // Uses OnSessionID rather than SessionID, because this server keeps
                            // its own session.
                            Cookie myCook = new Cookie("SESSION", Util.PosInfo.OnSessionID ?? "");
                            myCook.Path = "/fixedtagAppPos/";
                            myCook.Secure = true;
                            myCook.HttpOnly = true;
                            Util.consoleLog("COOKIE VAL ::: " + myCook.Name);
                            wc.Headers.Add(HttpRequestHeader.Cookie, myCook.ToString());
                        }
                        wc.Headers.Add(HttpRequestHeader.UserAgent, Util.UserAgent);

                        // The base URL comes from On_Target_Run instead of Target_Run.
                        string uriString = GetApiTargetOnUri(name);
                        Util.consoleLog("uriString :: " + uriString);

                        byte[] responsebytes = wc.UploadValues(uriString, "POST", reqParam);
                        strBody = Encoding.UTF8.GetString(responsebytes);

                        Util.consoleLog("APICALLER RESPONSE :: " + strBody);

                        res = JsonConvert.DeserializeObject<Common_Res>(strBody);
                        if (isSuccess(res.resultCode))
                        {
                            if (name != APIName.API_LOGOUT)
                            {
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {
                                    ((PosMain)Application.Current.MainWindow).startAlive();
                                }));
                            }
                            else if (name == APIName.API_LOGOUT)
                            {
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {
                                    ((PosMain)Application.Current.MainWindow).stopAlive();
                                    ((PosMain)Application.Current.MainWindow).DllExtTimerStop();
                                }));
                            }

                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(res.resultCode))
                            {
                                if (res.cause != null)
                                {
                                    res.resultMsg = res.resultMsg + Util.getCauseMsgStr(res.cause.code, res.cause.message);
                                }
                            }

                            if (!string.IsNullOrEmpty(res.fieldName))
                            {
                                Util.consoleLog("Req Param Error : fieldName = " + res.fieldName);
                            }
                            if (!string.IsNullOrEmpty(res.fieldValue))
                            {
                                Util.consoleLog("Req Param Error : fieldValue = " + res.fieldValue);
                            }

                            // Unlike SendCallAsync, the popup has no restart callback. The loading
                            // popup is closed whatever strFlag says, the failed response is passed
                            // to the callback, and the return skips the final close.
                            if (RCNAME.LOGIN_REQUIRED.GetCode().Equals(res.resultCode) || RCNAME.LOGIND_DUPLICATED.GetCode().Equals(res.resultCode))
                            {
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {
                                    ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode);
                                    UiUtill.closeLoadingPopup();
                                }));
                                if (apiCallBack != null)
                                    apiCallBack(JsonConvert.DeserializeObject<T>(strBody));
                                return;
                            }
                            else if (name == APIName.API_REQ_APPINFO)
                            {
                                // The app-info failure does not return, so it falls through to the
                                // final close and callback.
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {
                                    ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode, isConfirmed => ((PosMain)Application.Current.MainWindow).KillProgram(""));
                                }));
                            }
                            else
                            {
                                // Other failures show a plain popup, close the loading popup in a
                                // separate dispatch, and hand the failed response to the callback
                                // before returning.
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {
                                    ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode);
                                }));
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                                {
                                    UiUtill.closeLoadingPopup();
                                }));
                                if (apiCallBack != null)
                                    apiCallBack(JsonConvert.DeserializeObject<T>(strBody));
                                return;
                            }
                        }
                    }
                    catch (WebException we)
                    {
						App.fnExceptionSendSentry(we);
                        Util.consoleLog("WebException in sendcall ::: ");
                        Util.consoleLog(we);
                        // Here the loading popup is closed directly on the worker thread, whatever
                        // strFlag says, and before the error code is worked out. The closes
                        // further down may run again afterwards.
                        UiUtill.closeLoadingPopup();
                        string errorCode = "WE001";

                        HttpWebResponse httpWebResponse = we.Response as HttpWebResponse;
                        if (httpWebResponse != null)
                        {
                            Console.WriteLine(string.Format("HTTP Status Code: {0}", httpWebResponse.StatusCode));
                            errorCode = GetCodeFromHttpStatusCode(httpWebResponse.StatusCode);
                        }
                        else
                        {
                            Console.WriteLine(string.Format("WebException: {0}", we.Status));
                            errorCode = GetCodeFromWebExceptionStatus(we.Status);
                        }

                        // The quiet-failure rule for loginType "U" is the same as in
                        // SendCallAsync.
                        if (name == APIName.API_LOGIN && ((Login_Req)args).loginType == "U")
                        {
                            if (strFlag != "abnormal") UiUtill.closeLoadingPopup();

                            return;
                        }

                        res = new Common_Res { resultCode = errorCode, resultMsg = Message.ERROR_SERVERCONNECTIONFAILED };

                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                        {
                            if (strFlag != "abnormal") UiUtill.closeLoadingPopup();

                            ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode);
                        }));

                        return;
                    }
                    catch (Exception e)
                    {
						App.fnExceptionSendSentry(e);
                        Util.consoleLog("Exception in sendcall ::: ");
                        Util.consoleLog(e);

                        res = new Common_Res { resultCode = "1", resultMsg = Message.ERROR_SERVERCONNECTIONFAILED };

                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(delegate
                        {
                            if (strFlag != "abnormal") UiUtill.closeLoadingPopup();
                            ((PosMain)Application.Current.MainWindow).showErrorPopup(res.resultMsg, res.resultCode);
                        }));

                        return;
                    }

                    if (strFlag != "abnormal") UiUtill.closeLoadingPopup();

                    if (apiCallBack != null)
                        apiCallBack(JsonConvert.DeserializeObject<T>(strBody));
                });
            }
        }

        /// <summary>
        /// Maps seven HTTP statuses to "HS001" through "HS007". Any other status gives "HS000": for
        /// example, 404 becomes "HS004", while 408 becomes "HS000".
        /// </summary>
        private static string GetCodeFromHttpStatusCode(HttpStatusCode statusCode)
        {
            switch (statusCode)
            {
                case HttpStatusCode.BadRequest:
                    return "HS001";
                case HttpStatusCode.Unauthorized:
                    return "HS002";
                case HttpStatusCode.Forbidden:
                    return "HS003";
                case HttpStatusCode.NotFound:
                    return "HS004";
                case HttpStatusCode.InternalServerError:
                    return "HS005";
                case HttpStatusCode.BadGateway:
                    return "HS006";
                case HttpStatusCode.ServiceUnavailable:
                    return "HS007";
                default:
                    return "HS000";
            }
        }

        /// <summary>
        /// Maps twenty WebExceptionStatus values, in the listed order, to "WES001" through
        /// "WES020". Any other value, such as Success, gives "WES000".
        /// </summary>
        private static string GetCodeFromWebExceptionStatus(WebExceptionStatus status)
        {
            switch (status)
            {
                case WebExceptionStatus.NameResolutionFailure:
                    return "WES001";
                case WebExceptionStatus.ConnectFailure:
                    return "WES002";
                case WebExceptionStatus.ReceiveFailure:
                    return "WES003";
                case WebExceptionStatus.SendFailure:
                    return "WES004";
                case WebExceptionStatus.PipelineFailure:
                    return "WES005";
                case WebExceptionStatus.RequestCanceled:
                    return "WES006";
                // This case is reached only when the exception carried no HttpWebResponse, because
                // the caller maps the HTTP status first.
                case WebExceptionStatus.ProtocolError:
                    return "WES007";
                case WebExceptionStatus.ConnectionClosed:
                    return "WES008";
                case WebExceptionStatus.TrustFailure:
                    return "WES009";
                case WebExceptionStatus.SecureChannelFailure:
                    return "WES010";
                case WebExceptionStatus.ServerProtocolViolation:
                    return "WES011";
                case WebExceptionStatus.KeepAliveFailure:
                    return "WES012";
                case WebExceptionStatus.Pending:
                    return "WES013";
                case WebExceptionStatus.Timeout:
                    return "WES014";
                case WebExceptionStatus.ProxyNameResolutionFailure:
                    return "WES015";
                case WebExceptionStatus.UnknownError:
                    return "WES016";
                case WebExceptionStatus.MessageLengthLimitExceeded:
                    return "WES017";
                case WebExceptionStatus.CacheEntryNotFound:
                    return "WES018";
                case WebExceptionStatus.RequestProhibitedByCachePolicy:
                    return "WES019";
                case WebExceptionStatus.RequestProhibitedByProxy:
                    return "WES020";

                default :
                    return "WES000";
            }
        }

        /// <summary>
        /// Gets the API target URI.
        /// </summary>
        /// <returns>The API target URI.</returns>
        /// <param name="name">Name.</param>
        private static string GetApiTargetUri(APIName name)
        {
            string TARGET = ""; // 조회 대상

            // The resource key is the enum member's name, so which server is used depends on the
            // TargetServer.Target_Run name.
            TARGET = TargetServer.Target_Run.ToString();

            // Base address and path are looked up separately in Api_Resources and joined. For
            // example, API_LOGIN uses the entry whose key is "API_LOGIN".
            return apiSource.GetString(TARGET) + apiSource.GetString(name.ToString());
        }

        /// <summary>
        /// Gets the API target URI.
        /// </summary>
        /// <returns>The API target URI.</returns>
        /// <param name="name">Name.</param>
        private static string GetApiTargetOnUri(APIName name)
        {
            string TARGET = ""; // 조회 대상

            // The only difference from GetApiTargetUri is the On_Target_Run base key.
            TARGET = TargetServer.On_Target_Run.ToString();

            return apiSource.GetString(TARGET) + apiSource.GetString(name.ToString());
        }

        /// <summary>
        /// Gets the API target URI.
        /// </summary>
        /// <returns>The API target URI.</returns>
        public static string GetHttpApiTargetUri()
        {
            string TARGET = ""; // 조회 대상

            TARGET = TargetServer.Target_Run.ToString();

            return apiSource.GetString(TARGET).Replace("https://", "");
        }

        public static string GetApiTargetUri()
        {
            string TARGET = ""; // 조회 대상

            TARGET = TargetServer.Target_Run.ToString();

            // Returns only the base address, with no API path appended.
            return apiSource.GetString(TARGET);
        }

        public static string GetTermTargetUri()
        {
            string TARGET = ""; // 약관 조회 대상

            // Terms pages use their own server key, Term_Target_Run, looked up in the same
            // resource set.
            TARGET = TermTargetServer.Term_Target_Run.ToString();

            return apiSource.GetString(TARGET);
        }

        /// <summary>
        /// Determines whether this instance is success the specified resultCode.
        /// </summary>
        /// <returns><c>true</c> if this instance is success the specified resultCode; otherwise, <c>false</c>.</returns>
        /// <param name="resultCode">Result code.</param>
        public static bool isSuccess(string resultCode)
        {
            // Only the exact SUCCESS code counts as success. A null or empty resultCode gives
            // false, because string Equals with null returns false.
            return RCNAME.SUCCESS.GetCode().Equals(resultCode);
        }

        private static bool isSessionClosed(string resultCode)
        {
            // True only for the LOGIN_REQUIRED code. The duplicated-login code, which
            // SendCallAsync treats the same way, does not count here.
            return RCNAME.LOGIN_REQUIRED.GetCode().Equals(resultCode);
        }
    }
}
