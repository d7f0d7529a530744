/*
 * Loads a native point-of-sale library and wraps its exported functions for the rest of the app.
 * The static constructor writes the library's bytes from an embedded resource into a per-version
 * temp folder, puts that folder on the process PATH, and loads the library with LoadLibrary, so
 * the P/Invoke declarations bind to that copy. Native functions return text by writing into
 * preallocated null-filled strings and reporting each length through an out int, which the
 * wrappers use to cut the strings down. Queue messages arrive through HandleDllMsg, which turns
 * JSON into an MqMessage and raises one event per message type. Most wrappers then restart a timer
 * on the PosMain main window through the dispatcher.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;

using Newtonsoft.Json;
using MqMessageType = EVTELIN.Src.DllApiObject.Mq.MqMessageType;
using MqMessage = EVTELIN.Src.DllApiObject.Mq.MqMessage;
using EVTELIN.Src.Comn;

namespace EVTELIN.Src
{
    /// <summary>
    /// The static constructor creates Instance once, after the library is loaded, but the public
    /// constructor still allows more instances.
    /// </summary>
    class DllHandler
    {
        /// <summary>
        /// Each delegate takes the parsed MqMessage, and HandleDllMsg picks which one to call from
        /// the message type.
        /// </summary>
        public delegate void RequestPayHandler(MqMessage message);
        public delegate void PaymentDoneByCustomerHandler(MqMessage message);
        public delegate void RequestReqOrderInfoHandler(MqMessage message);
        public delegate void DuplicateLoginHandler(MqMessage message);
        public delegate void SmartOrderStateChangedHandler(MqMessage message);
        public delegate void DeliveryStateChangedHandler(MqMessage message);
        public delegate void DeliveryAgencyCancelHandler(MqMessage message);
        public delegate void ReloadOrderHandler(MqMessage message);
        public delegate void MultiPaymentDoneByCustomerHandler(MqMessage message);

        /// <summary>
        /// These events are raised synchronously from HandleDllMsg on whatever thread calls it.
        /// Only the window show and activate step is marshalled to the dispatcher, so subscribers
        /// that touch the UI must marshal themselves.
        /// </summary>
        public event RequestPayHandler RequestPay;
        public event PaymentDoneByCustomerHandler PaymentDoneByCust;
        public event RequestReqOrderInfoHandler RequestReqOrderInfo;
        public event DuplicateLoginHandler DuplicateLogin;
        public event SmartOrderStateChangedHandler SmartOrderStateChanged;
        public event DeliveryStateChangedHandler DeliveryStateChanged;
        public event DeliveryAgencyCancelHandler DeliveryAgencyCancel;
        public event ReloadOrderHandler ReloadOrder;
        public event MultiPaymentDoneByCustomerHandler MultiPaymentDoneByCust;

        /// <summary>
        /// The delegate bound to HandleDllMsg is kept in a field so it stays reachable. A delegate
        /// handed to native code as a callback must stay alive for as long as the native side may
        /// call it.
        /// </summary>
        public DllMessageHandler handler;

        /// <summary>
        /// Holds the folder name "Name.Arch.Version" set by ExtractEmbeddedDlls. While it is still
        /// empty, LoadDll refuses to run, which enforces the extract-then-load order.
        /// </summary>
        private static string tempFolder = "";

        /// <summary>
        /// Every import uses Cdecl and UTF-16 strings. Output parameters come in pairs: an out int
        /// length, then a string buffer that the native side fills and the wrapper trims.
        /// </summary>
        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void PP_SetURLInfo([MarshalAs(UnmanagedType.LPWStr)] string url, [MarshalAs(UnmanagedType.LPWStr)] string port);

        /// <summary>
        /// Reports its outcome through three buffers: cause, result code and result message.
        /// </summary>
        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_InitForExe3([MarshalAs(UnmanagedType.LPWStr)] string fixedcode, out int causeLength, [MarshalAs(UnmanagedType.LPWStr)] string cause, out int resultCodeLength, [MarshalAs(UnmanagedType.LPWStr)] string resultCode, out int resultMsgLength, [MarshalAs(UnmanagedType.LPWStr)] string resultMsg);

        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_ConnectMQ();

        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_DisconnectMQ();

        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_ResetOrder3([MarshalAs(UnmanagedType.LPWStr)] string orderSeq, [MarshalAs(UnmanagedType.LPWStr)] string fixedCode, out int causeLength, [MarshalAs(UnmanagedType.LPWStr)] string cause, out int resultCodeLength, [MarshalAs(UnmanagedType.LPWStr)] string resultCode, out int resultMsgLength, [MarshalAs(UnmanagedType.LPWStr)] string resultMsg);

        /// <summary>
        /// Fills one buffer with order-state data and reports its length.
        /// </summary>
        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
        private static extern int PP_GetOrderStateAll3(out int dataLength, [MarshalAs(UnmanagedType.LPWStr)] string sb);

        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_ReqOrderInfoForExe3([MarshalAs(UnmanagedType.LPWStr)] string installment, [MarshalAs(UnmanagedType.LPWStr)] string amount, [MarshalAs(UnmanagedType.LPWStr)] string orderSequence, out int orderSeqLength, [MarshalAs(UnmanagedType.LPWStr)] string orderSeq, out int qrStringLength, [MarshalAs(UnmanagedType.LPWStr)] string qrString, out int causeLength, [MarshalAs(UnmanagedType.LPWStr)] string cause, out int resultCodeLength, [MarshalAs(UnmanagedType.LPWStr)] string resultCode, out int resultMsgLength, [MarshalAs(UnmanagedType.LPWStr)] string resultMsg);


        /// <summary>
        /// Takes eleven input strings, with amounts passed as text, followed by nine
        /// length-and-buffer output pairs.
        /// </summary>
        [DllImport("POSDLL_W32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_PayForExe3(
            [MarshalAs(UnmanagedType.LPWStr)] string orderSeq, 
            [MarshalAs(UnmanagedType.LPWStr)] string stuffList, 
            [MarshalAs(UnmanagedType.LPWStr)] string amount, 
            [MarshalAs(UnmanagedType.LPWStr)] string mmbsType, 
            [MarshalAs(UnmanagedType.LPWStr)] string isSaveOnly, 
            [MarshalAs(UnmanagedType.LPWStr)] string custSeq, 
            [MarshalAs(UnmanagedType.LPWStr)] string useAmt, 
            [MarshalAs(UnmanagedType.LPWStr)] string disAmt, 
            [MarshalAs(UnmanagedType.LPWStr)] string saveAmt, 
            [MarshalAs(UnmanagedType.LPWStr)] string payReqAmt,
            [MarshalAs(UnmanagedType.LPWStr)] string installment,
            out int tranSerialLength,
            [MarshalAs(UnmanagedType.LPWStr)] string tranSerial, 
            out int tranDateLength,
            [MarshalAs(UnmanagedType.LPWStr)] string tranDate, 
            out int finCodeLength,
            [MarshalAs(UnmanagedType.LPWStr)] string finCode, 
            out int finNameLength,
            [MarshalAs(UnmanagedType.LPWStr)] string finName, 
            out int orderApprovalInfoLength,
            [MarshalAs(UnmanagedType.LPWStr)] string orderApprovalInfo, 
            out int orderTypeLength,
            [MarshalAs(UnmanagedType.LPWStr)] string orderType, 
            out int causeLength, 
            [MarshalAs(UnmanagedType.LPWStr)] string cause, 
            out int resultCodeLength,
            [MarshalAs(UnmanagedType.LPWStr)] string resultCode, 
            out int resultMsgLength, 
            [MarshalAs(UnmanagedType.LPWStr)] string resultMsg
        );

        /// <summary>
        /// Takes six input strings, followed by six length-and-buffer output pairs, including the
        /// returned stuff list.
        /// </summary>
        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_PayCancelForExe3(
            [MarshalAs(UnmanagedType.LPWStr)] string orderSeq, 
            [MarshalAs(UnmanagedType.LPWStr)] string orderApprovalInfo, 
            [MarshalAs(UnmanagedType.LPWStr)] string payDate, 
            [MarshalAs(UnmanagedType.LPWStr)] string amount,
            [MarshalAs(UnmanagedType.LPWStr)] string isRetryCancel,
            [MarshalAs(UnmanagedType.LPWStr)] string custSeq,
            out int isRetryCancelRespLength,
            [MarshalAs(UnmanagedType.LPWStr)] string isRetryCancelResp, 
            out int stuffListLength,
            [MarshalAs(UnmanagedType.LPWStr)] string stuffList,
            out int tranDateLength,
            [MarshalAs(UnmanagedType.LPWStr)] string tranDate, 
            out int causeLength, 
            [MarshalAs(UnmanagedType.LPWStr)] string cause,
            out int resultCodeLength, 
            [MarshalAs(UnmanagedType.LPWStr)] string resultCode,
            out int resultMsgLength, 
            [MarshalAs(UnmanagedType.LPWStr)] string resultMsg
        );

        /// <summary>
        /// Takes a startIndex string for paging and returns a total count, a view count and the
        /// list text, each as a length-and-buffer pair.
        /// </summary>
        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_GetOrderCancelList3(
            [MarshalAs(UnmanagedType.LPWStr)] string appUserSeq, 
            [MarshalAs(UnmanagedType.LPWStr)] string orderDate, 
            [MarshalAs(UnmanagedType.LPWStr)] string payReqAmt,
            [MarshalAs(UnmanagedType.LPWStr)] string startIndex,
            out int orderCntLength, 
            [MarshalAs(UnmanagedType.LPWStr)] string orderCnt,
            out int orderViewCntLength,
            [MarshalAs(UnmanagedType.LPWStr)] string orderViewCnt, 
            out int orderListLength,
            [MarshalAs(UnmanagedType.LPWStr)] string orderList, 
            out int causeLength,
            [MarshalAs(UnmanagedType.LPWStr)] string cause, 
            out int resultCodeLength,
            [MarshalAs(UnmanagedType.LPWStr)] string resultCode, 
            out int resultMsgLength,
            [MarshalAs(UnmanagedType.LPWStr)] string resultMsg);

        /// <summary>
        /// Takes the key parts before the plain text. GetRSAEncString reorders its own arguments to
        /// match this order.
        /// </summary>
        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_reqEncrypt([MarshalAs(UnmanagedType.LPWStr)] string encKeyMod, [MarshalAs(UnmanagedType.LPWStr)] string encKeyExp, 
            [MarshalAs(UnmanagedType.LPWStr)] string plainTxt, out int encTxtLength, [MarshalAs(UnmanagedType.LPWStr)] string encTxt);

        /// <summary>
        /// Registers a managed delegate that native code calls with a UTF-16 message and an int.
        /// </summary>
        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void PP_SetMQCallback(DllMessageHandler msgCallback);

        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void PP_UnsetMQCallback();

        [DllImport("POSDLL_W32.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int PP_SerialportForceClose([MarshalAs(UnmanagedType.LPWStr)] string targetPortStr);

        /// <summary>
        /// SetLastError is set so that Win32Exception and Marshal.GetLastWin32Error can read the
        /// failure code after a call that returns a null handle.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Set to true only when PP_ConnectMQ returns 0, and set to false by MQTT_DllDisconnect
        /// whatever the disconnect result is.
        /// </summary>
        public static bool dllListening { get; private set; } = false;

  
        public static DllHandler Instance { get; private set; }

        /// <summary>
        /// The order matters: extraction sets tempFolder, LoadDll needs it, and Instance is created
        /// only once the library is in memory. An exception thrown here surfaces as a
        /// TypeInitializationException on the first use of DllHandler.
        /// </summary>
        static DllHandler()
        {
            ExtractEmbeddedDlls("POSDLL_W32.dll", EVTELIN.Properties.Resources.POSDLL_W32_prod);
            LoadDll("POSDLL_W32.dll");
            Instance = new DllHandler();
        }

        public void loadDLLforDEV() { 
        }
        public DllHandler()
        {
            handler = new DllMessageHandler(HandleDllMsg);
        }

        /// <summary>
        /// Builds the folder name from the executing assembly's name, processor architecture and
        /// version, so builds with a different version or architecture each get their own folder.
        /// For example, an assembly named A built for X86 uses "A.X86." followed by its version.
        /// </summary>
        private static void ExtractEmbeddedDlls(string dllName, byte[] resourceBytes)
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            var asmname = assembly.GetName();

            tempFolder = string.Format("{0}.{1}.{2}", asmname.Name, asmname.ProcessorArchitecture, asmname.Version);

            // On a restart, the folder, the PATH entry and the file are all skipped, while
            // tempFolder is still set. LoadDll then expects the file from an earlier run to be at
            // that path.
            if(!Util.isRestarted) { 
                string dirName = Path.Combine(Path.GetTempPath(), tempFolder);

                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                }
                Util.consoleLog("TEMPFOLDER ::: " + dirName); 

                // Splits PATH on semicolons and looks for an exact, case-sensitive match of the
                // folder. If none is found, the folder is put at the front of this process's PATH
                // only.
                string pathEnv = Environment.GetEnvironmentVariable("PATH");
                string[] delimiter = { ";" };
                string[] paths = pathEnv.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                var exists = false;
                foreach (var path in paths)
                {
                    if (path == dirName)
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    Util.consoleLog("envtrue ::" + pathEnv);
                    Environment.SetEnvironmentVariable("PATH", dirName + ";" + pathEnv);
                }

                var fileName = Path.Combine(dirName, dllName); 
                // A failed write, for example one where the file is still loaded by another
                // process, is ignored. LoadDll then loads whatever file is already at that path
                // and throws there if there is none.
                try {
                    File.WriteAllBytes(fileName, resourceBytes);
                }catch (Exception ) { 
                }
            }
        }

        /// <summary>
        /// Loads the library from %TEMP%\tempFolder\dllName. The handle is not kept; the module
        /// stays loaded for the life of the process, so later DllImport calls naming the same DLL
        /// resolve to it.
        /// </summary>
        public static void LoadDll(string dllName)
        {
            

            if (tempFolder == "")
            {
                MessageBox.Show("Please call ExtractEmbeddedDlls before LoadDll");
                throw new Exception("Please call ExtractEmbeddedDlls before LoadDll");
            }

            var handle = LoadLibrary(Path.Combine(Path.GetTempPath(), tempFolder, dllName));
            if (handle == IntPtr.Zero)
            {
                // The Win32Exception is created first so that it captures the last error code
                // before anything else can change it. It becomes the inner exception of the thrown
                // DllNotFoundException.
                Exception e = new Win32Exception();
                MessageBox.Show("Unable to load library: " + Marshal.GetLastWin32Error().ToString());
                throw new DllNotFoundException("Unable to load library: " + dllName + " from " + tempFolder, e);
            }
        }

        private static string DecodeEncodedNonAsciiCharacters(string value)
        {
            return Regex.Replace(
                value,
                @"\\u(?<Value>[0-9a-fA-F]{4})",
                m =>
                {
                    return ((char)int.Parse(m.Groups["Value"].Value, NumberStyles.HexNumber)).ToString();
                });
        }

        public int StartListeningDll()
        {
            return MQTT_DllConnect();
        }

        public int StopListeningDll()
        {
            return MQTT_DllDisconnect();
        }

        /// <summary>
        /// Returns -1 if the native call throws, after logging and reporting the exception.
        /// Otherwise it returns the native code, and only 0 marks the handler as listening.
        /// </summary>
        private int MQTT_DllConnect()
        {
            var ret = -1;
            try {
                ret = PP_ConnectMQ();
                if (ret == 0) {
                    dllListening = true;
                }
            }
            catch (Exception ex) { 
            
                Util.consoleLog(ex);
                App.fnExceptionSendSentry(ex);
            }
            return ret;
        }

        /// <summary>
        /// Unregisters the callback before disconnecting, so no messages are dispatched during
        /// teardown, and returns the native disconnect code.
        /// </summary>
        private int MQTT_DllDisconnect()
        {
            PP_UnsetMQCallback();
            dllListening = false;
            return PP_DisconnectMQ();
        }

        /// <summary>
        /// Decodes the escapes, logs the payload, parses it into an MqMessage, brings the main
        /// window to the front, then raises the event for the message type.
        /// </summary>
        public void HandleDllMsg([MarshalAs(UnmanagedType.LPWStr)] string Msg, int lenTemp)
        {
            try
            {
                string payload = DecodeEncodedNonAsciiCharacters(Msg);
                Util.consoleLog("MQ ::: " + payload);
                var MqMsg = JsonConvert.DeserializeObject<MqMessage>(payload);
                // Dispatcher.Invoke blocks until the window is shown and activated. This happens
                // for every parsed message, including QRSCAN and unknown types.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => {
                    Window window = Application.Current.MainWindow;
                    window.Show();
                    window.Activate();
                }));

                switch (MqMsg.type)
                {
                    case MqMessageType.RELOADORDER:
                        ReloadOrder(MqMsg);
                        break;
                    // QRSCAN and unmatched types raise no event, so their only effect is showing
                    // the window.
                    case MqMessageType.QRSCAN:
                        break;
                    case MqMessageType.REQUESTPAY:
                        RequestPay(MqMsg);
                        break;
                    case MqMessageType.PAYMENTDONEBYCUST:
                        PaymentDoneByCust(MqMsg);
                        break;
                    case MqMessageType.REQUESTREQORDERINFO:
                        RequestReqOrderInfo(MqMsg);
                        break;
                    case MqMessageType.DUPLICATELOGIN:
                        DuplicateLogin(MqMsg);
                        break;
                    case MqMessageType.SMARTORDERSTATECHANGED:
                        SmartOrderStateChanged(MqMsg);
                        break;
                    case MqMessageType.DELIVERYSTATECHANGED:
                        DeliveryStateChanged(MqMsg);
                        break;
                    case MqMessageType.DELIVERYAGENCYCANCEL:
                        DeliveryAgencyCancel(MqMsg);
                        break;
                    case MqMessageType.MULTIPAYMENTDONEBYCUST:
                        MultiPaymentDoneByCust(MqMsg);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                App.fnExceptionSendSentry(e);
            }
        }

        /// <summary>
        /// Gives cause a 2000-char buffer and the other outputs 500 chars each. A reported length
        /// below the capacity keeps that many chars, for example 4 keeps the first 4; a length at
        /// or above the capacity returns the whole buffer, trailing nulls included.
        /// </summary>
        public int InitForExe(string fixedCode, out string cause, out string resultCode, out string resultMsg)
        {
            string cause_s = new string('\0', 2000),
                    resultCode_s = new string('\0', 500),
                    resultMsg_s = new string('\0', 500);

            int resultCode_l, resultMsg_l, cause_l;

            var result = PP_InitForExe3(fixedCode, out cause_l, cause_s, out resultCode_l, resultCode_s, out resultMsg_l, resultMsg_s);
            if (resultCode_l < 500) resultCode = resultCode_s.Substring(0, resultCode_l); else resultCode = resultCode_s;
            if (resultMsg_l < 500) resultMsg = resultMsg_s.Substring(0, resultMsg_l); else resultMsg = resultMsg_s;
            if (cause_l < 2000) cause = cause_s.Substring(0, cause_l); else cause = cause_s;
            
            return result;
        }

        /// <summary>
        /// Passes all inputs through unchanged, trims the outputs, closes the loading popup, and
        /// restarts the main window's timer before returning the native result.
        /// </summary>
        public int SendPayData(string orderSeq, string stuffList, string amount, string mmbsType, string isSaveOnly, string custSeq, string useAmt, 
            string disAmt, string saveAmt, string payReqAmt, string installment, out string tranSerial, out string tranDate, out string finCode, out string finName, 
            out string orderApprovalInfo, out string orderType, out string cause, out string resultCode, out string resultMsg)
        {
            int result;
            string tranSerial_s = new string('\0', 500), tranDate_s = new string('\0', 500), finCode_s = new string('\0', 500), finName_s = new string('\0', 500), 
                orderApprovalInfo_s = new string('\0', 500), orderType_s = new string('\0', 500), cause_s = new string('\0', 2000),
                resultCode_s = new string('\0', 500), resultMsg_s = new string('\0', 500);

            int tranSerial_l, tranDate_l, finCode_l, finName_l, orderApprovalInfo_l, orderType_l, cause_l, resultCode_l, resultMsg_l;

            result = PP_PayForExe3(orderSeq, stuffList, amount, mmbsType, isSaveOnly, custSeq, useAmt, disAmt, saveAmt, payReqAmt, installment,
                out tranSerial_l, tranSerial_s, out tranDate_l, tranDate_s, out finCode_l, finCode_s, out finName_l, finName_s, out orderApprovalInfo_l, orderApprovalInfo_s, out orderType_l, orderType_s, out cause_l, cause_s, out resultCode_l, resultCode_s, out resultMsg_l, resultMsg_s);

            // These outputs have no capacity check, so they rely on the reported length being at
            // most 500. Substring throws on a longer or negative length.
            tranSerial = tranSerial_s.Substring(0,  tranSerial_l);
            tranDate = tranDate_s.Substring(0, tranDate_l);
            finCode = finCode_s.Substring(0, finCode_l);
            // The reported finName length is halved before trimming, so a reported 10 keeps 5
            // chars.
            finName = finName_s.Substring(0, finName_l/2);
            orderApprovalInfo = orderApprovalInfo_s.Substring(0, orderApprovalInfo_l);
            orderType = orderType_s.Substring(0, orderType_l);
            resultCode = resultCode_s.Substring(0, resultCode_l);
            resultMsg = resultMsg_s.Substring(0, resultMsg_l/2);
            if (resultMsg_l < 500) resultMsg = resultMsg_s.Substring(0, resultMsg_l); else resultMsg = resultMsg_s;
            if (cause_l < 2000) cause = cause_s.Substring(0, cause_l); else cause = cause_s;
            UiUtill.closeLoadingPopup();
            // Application.Current.MainWindow must be a PosMain, otherwise the cast throws. Invoke
            // runs the timer restart on the UI thread and waits for it to finish.
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                ((PosMain)Application.Current.MainWindow).DllExtTimerStart();
            }));
            return result;
        }

        /// <summary>
        /// Gives the returned stuff list a 3000-char buffer, larger than the other 500-char
        /// outputs. The later steps match SendPayData: trim, close the popup, restart the timer.
        /// </summary>
        public int SendPayCancelData(string orderSeq, string orderApprovalInfo, string payDate, string amount, string isRetryCancel, string custSeq,
            out string isRetryCancelResp, out string stuffList, out string tranDate, out string cause, out string resultCode, out string resultMsg)
           
        {
            int isRetryCancelResp_l, stuffList_l, tranDate_l, cause_l, resultCode_l, resultMsg_l;
            string isRetryCancelResp_s = new string('\0', 500), stuffList_s = new string('\0', 3000), tranDate_s = new string('\0', 500), cause_s = new string('\0', 2000),
                          resultCode_s = new string('\0', 500), resultMsg_s = new string('\0', 500);

            var result = PP_PayCancelForExe3(orderSeq, orderApprovalInfo, payDate, amount, isRetryCancel, custSeq,
                out isRetryCancelResp_l, isRetryCancelResp_s, out stuffList_l, stuffList_s, out tranDate_l, tranDate_s, 
                out cause_l, cause_s, out resultCode_l, resultCode_s, out resultMsg_l, resultMsg_s);


            // As in SendPayData, these three outputs are cut without a capacity check, while the
            // next three fall back to the whole buffer on an oversized length.
            isRetryCancelResp = isRetryCancelResp_s.Substring(0, isRetryCancelResp_l);
            stuffList = stuffList_s.Substring(0, stuffList_l);
            tranDate = tranDate_s.Substring(0, tranDate_l);
            if (resultCode_l < 500) resultCode = resultCode_s.Substring(0, resultCode_l); else resultCode = resultCode_s;
            if (resultMsg_l < 500) resultMsg = resultMsg_s.Substring(0, resultMsg_l); else resultMsg = resultMsg_s;
            if (cause_l < 2000) cause = cause_s.Substring(0, cause_l); else cause = cause_s;
            UiUtill.closeLoadingPopup();
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                ((PosMain)Application.Current.MainWindow).DllExtTimerStart();
            }));

            return result;
        }


        /// <summary>
        /// Calls PP_ResetOrder3 with the fixed arguments "0" and "". Unlike the pay calls it leaves
        /// the loading popup alone, but it still restarts the timer.
        /// </summary>
        public int ResetAllWaitingOrders(out string cause, out string resultCode, out string resultMsg)
        {
            string cause_s = new string('\0', 2000),
                    resultCode_s = new string('\0', 500),
                    resultMsg_s = new string('\0', 500);

            int resultCode_l, resultMsg_l, cause_l;

            var result = PP_ResetOrder3("0", "", out cause_l, cause_s, out resultCode_l, resultCode_s, out resultMsg_l, resultMsg_s);

            resultMsg = resultMsg_s.Substring(0, resultMsg_l);
            resultCode = resultCode_s.Substring(0, resultCode_l);
            // A zero or negative cause length yields an empty string instead of a Substring call.
            if (cause_l > 0)
            {
                cause = cause_s.Substring(0, cause_l);
            }
            else
            {
                cause = "";
            }
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                ((PosMain)Application.Current.MainWindow).DllExtTimerStart();
            }));
            return result;
        }

        /// <summary>
        /// Uses a 3000-char output buffer and trims it to the reported length. There is no UI step,
        /// so this method can run without a main window.
        /// </summary>
        public int GetRSAEncString(string inputString, string mod, string exp, out string resultString)
        {
            int encTxtLength;

            string encTxt_s = new string('\0', 3000);

           var result = PP_reqEncrypt(mod, exp, inputString, out encTxtLength, encTxt_s);

            resultString = encTxt_s.Substring(0, encTxtLength);

            return result;
        }


        public void SetUrlConfig(string url, string port)
        {
        }

        /// <summary>
        /// orderSequence is sent to the native call, while orderSeq is the value it returns. All
        /// five outputs use the capped trimming also used in InitForExe.
        /// </summary>
        public int SendOrderInfo(string installment, string amount, string orderSequence, out string orderSeq, out string qrString, out string cause, out string resultCode, out string resultMsg)
        {
            int orderSeqLength, qrStringLength, causeLength, resultCodeLength, resultMsgLength;

            string orderSeq_s = new string('\0', 500),
                qrString_s = new string('\0', 500),
                resultCode_s = new string('\0', 500),
                resultMsg_s = new string('\0', 500),
                cause_s = new string('\0', 2000);

            var result = PP_ReqOrderInfoForExe3(installment, amount, orderSequence, out orderSeqLength, orderSeq_s, out qrStringLength, qrString_s, out causeLength, cause_s, out resultCodeLength, resultCode_s, out resultMsgLength, resultMsg_s);
            if (orderSeqLength < 500) orderSeq = orderSeq_s.Substring(0, orderSeqLength); else orderSeq = orderSeq_s;
            if (qrStringLength < 500) qrString = qrString_s.Substring(0, qrStringLength); else qrString = qrString_s;
            if (resultCodeLength < 500) resultCode = resultCode_s.Substring(0, resultCodeLength); else resultCode = resultCode_s;
            if (resultMsgLength < 500) resultMsg = resultMsg_s.Substring(0, resultMsgLength); else resultMsg = resultMsg_s;
            if (causeLength < 2000) cause = cause_s.Substring(0, causeLength); else cause = cause_s;
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                ((PosMain)Application.Current.MainWindow).DllExtTimerStart();
            }));

            return result;
        }

        /// <summary>
        /// Registers the given delegate directly. The caller must keep that delegate referenced for
        /// as long as it stays registered.
        /// </summary>
        public void setMQCallback(DllMessageHandler msghdr)
        {
            PP_SetMQCallback(msghdr);
        }

        /// <summary>
        /// The native result is not passed back to the caller.
        /// </summary>
        public void SerialportForceClose(string portString)
        {
            PP_SerialportForceClose(portString);
        }
    }
}
