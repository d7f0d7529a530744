using Newtonsoft.Json;
using EVTELIN.Properties;
using EVTELIN.Src.Comn;
using EVTELIN.Src.DllApiObject.Mq;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;

namespace EVTELIN.Src
{
    class ODllHandler
    {
        /// <summary>
        /// All imports use cdecl and marshal strings as UTF-16 LPWStr. For the output pairs below,
        /// each out Int32 comes just before the string buffer it measures. The wrappers read those
        /// string buffers back after the call, so they rely on the native side writing into the
        /// strings' memory.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern void PP_SetURLInfo([MarshalAs(UnmanagedType.LPWStr)] string url, [MarshalAs(UnmanagedType.LPWStr)] string port);


        /// <summary>
        /// Takes a fixed code and fills three output buffers: cause, result code and result
        /// message. Each buffer's length is reported through the out parameter placed just before
        /// it.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_InitForExe3(
                                                    [MarshalAs(UnmanagedType.LPWStr)] string fixedcode
                                                    , out Int32 causeLength
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string cause
                                                    , out Int32 resultCodeLength
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string resultCode
                                                    , out Int32 resultMsgLength
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string resultMsg
                                                );

        /// <summary>
        /// A return of 0 is the only value MQTT_DllConnect treats as a successful connection.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_ConnectMQ();

        /// <summary>
        /// Called by MQTT_DllDisconnect only after the callback has been unset, and its return
        /// value is passed straight back to the caller.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_DisconnectMQ();

        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_ResetOrder3(
                                                    [MarshalAs(UnmanagedType.LPWStr)] string orderSeq,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string fixedCode,
                                                    out Int32 causeLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string cause,
                                                    out Int32 resultCodeLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string resultCode,
                                                    out Int32 resultMsgLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string resultMsg
                                                  );

        [DllImport("POSDLL_W32_O.dll", CharSet = CharSet.Auto, PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_GetOrderStateAll3(out Int32 dataLength,
                                                        [MarshalAs(UnmanagedType.LPWStr)] string sb);


        /// <summary>
        /// Takes installment, amount and an order sequence as text, and returns the assigned order
        /// sequence and a QR string along with cause, result code and result message.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_ReqOrderInfoForExe3(
                                                        [MarshalAs(UnmanagedType.LPWStr)] string installment,
                                                        [MarshalAs(UnmanagedType.LPWStr)] string amount,
                                                        [MarshalAs(UnmanagedType.LPWStr)] string orderSequence,
                                                        out Int32 orderSeqLength,
                                                        [MarshalAs(UnmanagedType.LPWStr)] string orderSeq,
                                                        out Int32 qrStringLength,
                                                        [MarshalAs(UnmanagedType.LPWStr)] string qrString,
                                                        out Int32 causeLength,
                                                        [MarshalAs(UnmanagedType.LPWStr)] string cause,
                                                        out Int32 resultCodeLength,
                                                        [MarshalAs(UnmanagedType.LPWStr)] string resultCode,
                                                        out Int32 resultMsgLength,
                                                        [MarshalAs(UnmanagedType.LPWStr)] string resultMsg);


        /// <summary>
        /// Inputs are all passed as text, amounts included. The nine outputs that follow are filled
        /// in the same pairwise length-then-buffer layout, in the order SendPayData lists them.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", CharSet = CharSet.Auto, PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_PayForExe3(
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
                                                    out Int32 tranSerialLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string tranSerial,
                                                    out Int32 tranDateLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string tranDate,
                                                    out Int32 finCodeLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string finCode,
                                                    out Int32 finNameLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string finName,
                                                    out Int32 orderApprovalInfoLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string orderApprovalInfo,
                                                    out Int32 orderTypeLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string orderType,
                                                    out Int32 causeLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string cause,
                                                    out Int32 resultCodeLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string resultCode,
                                                    out Int32 resultMsgLength,
                                                    [MarshalAs(UnmanagedType.LPWStr)] string resultMsg);

        /// <summary>
        /// Cancels a payment identified by order sequence, approval info and pay date. It returns a
        /// retry flag, the stuff list and a transaction date besides the usual cause and result
        /// fields.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_PayCancelForExe3
                                                    ([MarshalAs(UnmanagedType.LPWStr)] string orderSeq
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string orderApprovalInfo
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string payDate
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string amount
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string isRetryCancel
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string custSeq
                                                    , out Int32 isRetryCancelRespLength
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string isRetryCancelResp
                                                    , out Int32 stuffListLength
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string stuffList
                                                    , out Int32 tranDateLength
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string tranDate
                                                    , out Int32 causeLength
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string cause
                                                    , out Int32 resultCodeLength
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string resultCode
                                                    , out Int32 resultMsgLength
                                                    , [MarshalAs(UnmanagedType.LPWStr)] string resultMsg);


        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_GetOrderCancelList3(
                                                            [MarshalAs(UnmanagedType.LPWStr)] string appUserSeq,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string orderDate,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string payReqAmt,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string startIndex,
                                                            out Int32 orderCntLength,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string orderCnt,
                                                            out Int32 orderViewCntLength,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string orderViewCnt,
                                                            out Int32 orderListLength,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string orderList,
                                                            out Int32 causeLength,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string cause,
                                                            out Int32 resultCodeLength,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string resultCode,
                                                            out Int32 resultMsgLength,
                                                            [MarshalAs(UnmanagedType.LPWStr)] string resultMsg);


        /// <summary>
        /// Encrypts plainTxt with a key given as modulus and exponent strings. Note the argument
        /// order: key parts come first and the plain text third, unlike GetRSAEncString's parameter
        /// order.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_reqEncrypt([MarshalAs(UnmanagedType.LPWStr)] string encKeyMod,
                                                  [MarshalAs(UnmanagedType.LPWStr)] string encKeyExp,
                                                 [MarshalAs(UnmanagedType.LPWStr)] string plainTxt,
                                                 out Int32 encTxtLength,
                                                 [MarshalAs(UnmanagedType.LPWStr)] string encTxt
                                          );




        //for MQTT callback
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern void PP_SetMQCallback(DllMessageHandler msgCallback);

        /// <summary>
        /// Used by MQTT_DllDisconnect so that no callback can arrive once listening is marked off.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern void PP_UnsetMQCallback();
        /// <summary>
        /// Takes the port as a string such as a COM port name. SerialportForceClose drops the Int32
        /// result.
        /// </summary>
        [DllImport("POSDLL_W32_O.dll", PreserveSig = true, CallingConvention = CallingConvention.Cdecl)]
        private static extern Int32 PP_SerialportForceClose([MarshalAs(UnmanagedType.LPWStr)] string targetPortStr);

        /// <summary>
        /// SetLastError is on so that, after a zero handle, Win32Exception and
        /// Marshal.GetLastWin32Error report this call's failure code.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// A delegate handed to native code must stay referenced for as long as the native side may
        /// call it. This field holds one bound to HandleDllMsg for the life of the instance, and
        /// setMQCallback callers can pass it.
        /// </summary>
        public DllMessageHandler handler;
        /// <summary>
        /// These events are raised with a direct Invoke inside HandleDllMsg. If a message arrives
        /// for an event with no subscriber, the null Invoke throws, and that handler's catch
        /// reports the exception.
        /// </summary>
        public event RequestPayHandler RequestPay;
        public event PaymentDoneByCustomerHandler PaymentDoneByCust;
        public event RequestReqOrderInfoHandler RequestReqOrderInfo;
        public event SmartOrderStateChangedHandler SmartOrderStateChanged;
        public event DeliveryStateChangedHandler DeliveryStateChanged;
        public event DeliveryAgencyCancelHandler DeliveryAgencyCancel;
        public event ReloadOrderHandler ReloadOrder;

        /// <summary>
        /// Assigned once in the static constructor, after the library is extracted and loaded.
        /// </summary>
        public static ODllHandler Instance { get; private set; }

        /// <summary>
        /// Holds the folder name, not the full path. It stays empty until ExtractEmbeddedDlls sets
        /// it, and LoadDll refuses to run while it is empty.
        /// </summary>
        static string tempFolder = "";
        /// <summary>
        /// Set true only when PP_ConnectMQ returns 0. Set false on disconnect, whatever
        /// PP_DisconnectMQ returns.
        /// </summary>
        public static bool dllListening { get; private set; } = false;

        // Static constructor reference: http://csharpindepth.com/Articles/General/Singleton.aspx
        static ODllHandler()
        {
            // Extraction must come first: it sets tempFolder, which LoadDll checks, and it places
            // the file where the bare-name LoadLibrary call can find it through PATH.
            ExtractEmbeddedDlls("POSDLL_W32_O.dll", Properties.Resources.POSDLL_W32_O_prod);
            
            // The type initializer runs before Instance is first read, so the module is already in
            // memory when any instance method makes its first PP_ call by the same file name.
            LoadDll("POSDLL_W32_O.dll");

            Instance = new ODllHandler();
        }
        public void loadDLLforDEV()
        {
        }

        public ODllHandler()
        {
            // Binds the callback delegate to this instance once, so the same object can be handed
            // to native code and kept alive through the public field.
            handler = new DllMessageHandler(HandleDllMsg);
        }

        /// <summary>
        /// Writes resourceBytes to &lt;temp&gt;\&lt;tempFolder&gt;\&lt;dllName&gt; and prepends
        /// that directory to the process PATH. On a restart, only tempFolder is set.
        /// </summary>
        private static void ExtractEmbeddedDlls(string dllName, byte[] resourceBytes)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // The temporary folder holds one or more of the temporary DLLs
            // It is made "unique" to avoid different versions of the DLL or architectures.
            var assemblyName = assembly.GetName();
            tempFolder = String.Format("{0}.{1}.{2}", assemblyName.Name, assemblyName.ProcessorArchitecture, assemblyName.Version);
            // When Util.isRestarted is true, the folder, PATH and file steps are all skipped.
            // tempFolder is still set above, so LoadDll's guard passes and loading depends on what
            // is already reachable.
            if (Util.isRestarted == false)
            {
                // Temporary folder for the DLLs.
                var dirName = Path.Combine(Path.GetTempPath(), tempFolder);
                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                }

                Util.consoleLog("TEMPFOLDER ::: " + dirName);

                // Add the temporary dirName to the PATH environment variable (at the head!)
                var path = Environment.GetEnvironmentVariable("PATH");
                // Entries are compared by exact string equality. An entry that differs only in
                // case or by a trailing backslash counts as absent, and the directory is prepended
                // again.
                var pathPieces = path.Split(';');
                var alreadyContains = false;
                foreach (var pathPiece in pathPieces)
                {
                    if (pathPiece == dirName)
                    {
                        alreadyContains = true;
                        break;
                    }
                }
                if (!alreadyContains)
                {
                    Util.consoleLog("envtrue ::" + path);
                    // The folder goes at the head of PATH so its copy is searched before other
                    // PATH entries. The change affects only this process's environment.
                    Environment.SetEnvironmentVariable("PATH", dirName + ";" + path);
                }

                string dllPath = Path.Combine(dirName, dllName);
                try
                {
                    // The file is rewritten on every non-restart start. A failure here is ignored,
                    // typically when the existing file is locked, and LoadLibrary then loads
                    // whatever file is already there.
                    File.WriteAllBytes(dllPath, resourceBytes);
                }
                catch
                {
                    // This likely means that the DLL is already in memory.
                    // If we are wrong, then we will get an error loading the DLL.
                }
            }
        }

        // https://msdn.microsoft.com/en-us/library/ms684879.aspx
        public static void LoadDll(string dllName)
        {
            // Guards the required call order: ExtractEmbeddedDlls must have set tempFolder first.
            // Otherwise a message box is shown and the exception thrown out of the static
            // constructor makes the type unusable.
            if (tempFolder == "")
            {
                MessageBox.Show("Please call ExtractEmbeddedDlls before LoadDll");
                throw new Exception("Please call ExtractEmbeddedDlls before LoadDll");
            }

            // Loaded by bare name, so the Windows search order applies, including the PATH just
            // updated. The handle is not kept, and the module stays loaded for the process.
            var handle = LoadLibrary(dllName);
            if (handle == IntPtr.Zero)
            {
                // The parameterless Win32Exception reads the last Win32 error. It is built right
                // after the failed call, before the message box, and is attached as the inner
                // exception.
                Exception e = new Win32Exception();
                MessageBox.Show("Unable to load library: " + Marshal.GetLastWin32Error().ToString());
                throw new DllNotFoundException("Unable to load library: " + dllName + " from " + tempFolder, e);
            }
        }
        static private string DecodeEncodedNonAsciiCharacters(string value)
        {
            return Regex.Replace(
                value,
                @"\\u(?<Value>[0-9a-fA-F]{4})",
                m => {
                    // Exactly four hex digits are required. Any other backslash-u text is left as
                    // is.
                    return ((char)int.Parse(m.Groups["Value"].Value, NumberStyles.HexNumber)).ToString();
                });
        }

        public int StartListeningDll()
        {
            // Connecting does not register a callback; that is done separately through
            // setMQCallback.
            return MQTT_DllConnect();
        }
        public int StopListeningDll()
        {
            return MQTT_DllDisconnect();
        }

        private int MQTT_DllConnect()
        {
            // Stays -1 if the native call throws, for example when the export cannot be bound.
            // Callers then see a non-zero failure code.
            int result = -1;

            try
            {
                result = PP_ConnectMQ();
                if (result == 0)
                {
                    dllListening = true;
                }
            }
            catch (Exception ex)
            {
                Util.consoleLog(ex);
                App.fnExceptionSendSentry(ex);
            }

            return result;
        }

        private int MQTT_DllDisconnect()
        {
            // The callback is unset first, and the flag is cleared before disconnecting, so
            // nothing is reported as listening even if PP_DisconnectMQ fails.
            PP_UnsetMQCallback();
            dllListening = false;

            return PP_DisconnectMQ();
        }

        /// <summary>
        /// Runs on whatever thread the native library calls back on. UI work is marshalled through
        /// the dispatcher, but the events themselves are raised on that callback thread. lenTemp is
        /// not read. Any failure, including bad JSON, is sent to App.fnExceptionSendSentry instead
        /// of reaching native code.
        /// </summary>
        public void HandleDllMsg([MarshalAs(UnmanagedType.LPWStr)] string Msg, Int32 lenTemp)
        {
            try
            {
                string payload = DecodeEncodedNonAsciiCharacters(Msg); //한글처리를 위해아스키 문자를 다시 디코딩함
                Util.consoleLog("MQ ::: O::: " + payload);
                // A payload of "null" deserializes to a null message. The switch then throws on
                // message.type, and the catch below handles it.
                MqMessage message = JsonConvert.DeserializeObject<MqMessage>(payload);
                // Invoke is synchronous, so the callback thread waits until the main window has
                // been shown and activated. This happens for every message, including types that
                // raise no event.
                Application.Current.Dispatcher.Invoke(() => { Window window = App.Current.MainWindow; window.Show(); window.Activate(); });
                // QRSCAN and DUPLICATELOGIN are accepted but raise nothing. Types not listed fall
                // through with no action.
                switch (message.type)
                {
                    case MqMessageType.RELOADORDER:
                        ReloadOrder.Invoke(message);
                        break;
                    case MqMessageType.QRSCAN:
                        break;
                    case MqMessageType.REQUESTPAY:
                        RequestPay.Invoke(message);
                        break;
                    case MqMessageType.PAYMENTDONEBYCUST:
                        PaymentDoneByCust.Invoke(message);
                        break;
                    case MqMessageType.REQUESTREQORDERINFO:
                        RequestReqOrderInfo.Invoke(message);
                        break;
                    case MqMessageType.DUPLICATELOGIN:
                        break;
                    case MqMessageType.SMARTORDERSTATECHANGED:
                        SmartOrderStateChanged.Invoke(message);
                        break;
                    case MqMessageType.DELIVERYSTATECHANGED:
                        DeliveryStateChanged.Invoke(message);
                        break;
                    case MqMessageType.DELIVERYAGENCYCANCEL:
                        DeliveryAgencyCancel.Invoke(message);
                        break;
                }
            }
            catch (Exception e)
            {
                App.fnExceptionSendSentry(e);
            }
        }

        /// <summary>
        /// Follows the shared output rule: a reported length below the buffer size cuts the buffer
        /// to that length, otherwise the whole buffer is returned. For example, a result code
        /// length of 4 gives the first 4 chars, while a length of 500 returns all 500.
        /// </summary>
        public int InitForExe(string fixedCode, out string cause, out string resultCode, out string resultMsg)
        {
            // The NUL fill gives each buffer its capacity: 500 chars for the code and message,
            // 2000 for the cause. These sizes must match the limit checks below.
            string resultCodeBuffer = new string('\0', 500);
            string resultMsgBuffer = new string('\0', 500);
            string causeBuffer = new string('\0', 2000);
            var ret = PP_InitForExe3(fixedCode, out int causelength, causeBuffer, out int resultCodelength, resultCodeBuffer, out int resultMsglength, resultMsgBuffer);

            if (resultCodelength < 500) resultCode = resultCodeBuffer.Substring(0, resultCodelength);
            else resultCode = resultCodeBuffer;

            if (resultMsglength < 500) resultMsg = resultMsgBuffer.Substring(0, resultMsglength);
            else resultMsg = resultMsgBuffer;

            if (causelength < 2000) cause = causeBuffer.Substring(0, causelength);
            else cause = causeBuffer;

            return ret;
        }


        /// <summary>
        /// Sends one payment request and returns the native code unchanged. It then closes the
        /// loading popup and restarts the main window timer, which runs on every return path that
        /// doesn't throw, whatever the result.
        /// </summary>
        public int SendPayData(string orderSeq,
                                string stuffList,
                                string amount,
                                string mmbsType,
                                string isSaveOnly,
                                string custSeq,
                                string useAmt,
                                string disAmt,
                                string saveAmt,
                                string payReqAmt,
                                string installment,
                                out string tranSerial,
                                out string tranDate,
                                out string finCode,
                                out string finName,
                                out string orderApprovalInfo,
                                out string orderType,
                                out string cause,
                                out string resultCode,
                                out string resultMsg)
        {
            int result;
            // Every output buffer here holds 500 chars except the cause, which holds 2000.
            string tranSerialBuffer = new string('\0', 500);
            string tranDateBuffer = new string('\0', 500);
            string finCodeBuffer = new string('\0', 500);
            string finNameBuffer = new string('\0', 500);
            string orderApprovalInfoBuffer = new string('\0', 500);
            string orderTypeBuffer = new string('\0', 500);
            string resultCodeBuffer = new string('\0', 500);
            string resultMsgBuffer = new string('\0', 500);
            string causeBuffer = new string('\0', 2000);

            // Buffers are passed in the order the native signature expects, the cause before the
            // result code and message. Swapping them mislabels the outputs.
            result = PP_PayForExe3(orderSeq,
                                    stuffList,
                                    amount,
                                    mmbsType,
                                    isSaveOnly,
                                    custSeq,
                                    useAmt,
                                    disAmt,
                                    saveAmt,
                                    payReqAmt,
                                    installment,
                                    out int tranSerialLength, tranSerialBuffer,
                                    out int tranDateLength, tranDateBuffer,
                                    out int finCodeLength, finCodeBuffer,
                                    out int finNameLength, finNameBuffer,
                                    out int orderApprovalInfoLength, orderApprovalInfoBuffer,
                                    out int orderTypeLength, orderTypeBuffer,
                                    out int causeLength, causeBuffer,
                                    out int resultCodeLength, resultCodeBuffer,
                                    out int resultMsgLength, resultMsgBuffer);

            // These outputs are cut to their reported lengths without a capacity check. A length
            // must not exceed its 500-char buffer, or Substring throws and the popup and timer
            // steps below are skipped.
            tranSerial = tranSerialBuffer.Substring(0, tranSerialLength);
            tranDate = tranDateBuffer.Substring(0, tranDateLength);
            finCode = finCodeBuffer.Substring(0, finCodeLength);
            // The reported name length is halved before cutting. For example, 12 gives the first 6
            // chars.
            finName = finNameBuffer.Substring(0, (finNameLength / 2));
            orderApprovalInfo = orderApprovalInfoBuffer.Substring(0, orderApprovalInfoLength);
            orderType = orderTypeBuffer.Substring(0, orderTypeLength);
            resultCode = resultCodeBuffer.Substring(0, resultCodeLength);
            resultMsg = resultMsgBuffer.Substring(0, (resultMsgLength / 2));

            // The returned resultMsg is set here: cut to resultMsgLength when that is below 500,
            // otherwise the full buffer.
            if (resultMsgLength < 500) resultMsg = resultMsgBuffer.Substring(0, resultMsgLength);
            else resultMsg = resultMsgBuffer;

            if (causeLength < 2000) cause = causeBuffer.Substring(0, causeLength);
            else cause = causeBuffer;

            // SOL-8701 결제 처리 진행하는 동안 로딩 팝업이 닫히지 않는 문제
            UiUtill.closeLoadingPopup();
            // SOL-8701 결제 응답을 정상적으로 받은 상태에 jwt 토큰 만료로 인해 타이머를 중지 시키기 때문에 다시 시작 시켜줌
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // The cast requires the main window to be a PosMain, or it throws
                // InvalidCastException. Dispatcher.Invoke runs the body inline when already on the
                // UI thread, and otherwise blocks until the UI thread has run it.
                PosMain mainWindow = (PosMain)Application.Current.MainWindow;
                mainWindow.DllExtTimerStart();
            }));

            return result;
        }


        /// <summary>
        /// Cancels one payment and returns the native code unchanged. Like SendPayData, it closes
        /// the loading popup and restarts the timer after the call.
        /// </summary>
        public int SendPayCancelData(string orderSeq,
                                    string orderApprovalInfo,
                                    string payDate,
                                    string amount,
                                    string isRetryCancel,
                                    string custSeq,
                                    out string isRetryCancelResp,
                                    out string stuffList,
                                    out string tranDate,
                                    out string cause,
                                    out string resultCode,
                                    out string resultMsg)
        {


            string isRetryCancelRespBuffer = new string('\0', 500);
            // The stuff list gets 3000 chars, more than the other 500-char buffers.
            string stuffListBuffer = new string('\0', 3000);
            string tranDateBuffer = new string('\0', 500);
            string resultCodeBuffer = new string('\0', 500);
            string resultMsgBuffer = new string('\0', 500);
            string causeBuffer = new string('\0', 2000);

            // The cause buffer (2000) goes before the result code and message buffers, as the
            // native signature orders them.
            var ret = PP_PayCancelForExe3(orderSeq,
                                        orderApprovalInfo,
                                        payDate,
                                        amount,
                                        isRetryCancel,
                                        custSeq,
                                        out int isRetryCancelRespLength,
                                        isRetryCancelRespBuffer,
                                        out int stuffListLength,
                                        stuffListBuffer,
                                        out int tranDateLength,
                                        tranDateBuffer,
                                        out int causeLength,
                                        causeBuffer,
                                        out int resultCodeLength,
                                        resultCodeBuffer,
                                        out int resultMsgLength,
                                        resultMsgBuffer
                                        );
            // The retry flag, stuff list and date are cut without a capacity check. Each reported
            // length must stay within its buffer (500, 3000 and 500), or Substring throws before
            // the popup and timer steps run.
            isRetryCancelResp = isRetryCancelRespBuffer.Substring(0, isRetryCancelRespLength);
            stuffList = stuffListBuffer.Substring(0, stuffListLength);
            tranDate = tranDateBuffer.Substring(0, tranDateLength);


            // The code, message and cause fall back to the whole buffer when their length reaches
            // capacity, the same as in InitForExe.
            if (resultCodeLength < 500) resultCode = resultCodeBuffer.Substring(0, resultCodeLength);
            else resultCode = resultCodeBuffer;

            if (resultMsgLength < 500) resultMsg = resultMsgBuffer.Substring(0, resultMsgLength);
            else resultMsg = resultMsgBuffer;

            if (causeLength < 2000) cause = causeBuffer.Substring(0, causeLength);
            else cause = causeBuffer;

            // SOL-8701 결제 처리 진행하는 동안 로딩 팝업이 닫히지 않는 문제
            UiUtill.closeLoadingPopup();
            // Restarts the timer through the UI dispatcher, as after a payment.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                PosMain mainWindow = (PosMain)Application.Current.MainWindow;
                mainWindow.DllExtTimerStart();
            }));

            return ret;
        }


        /// <summary>
        /// Passes the fixed arguments "0" and an empty fixed code to the reset export. Beyond that,
        /// it handles results the same way as the other wrappers, then restarts the timer.
        /// </summary>
        public int ResetAllWaitingOrders(out string cause, out string resultCode, out string resultMsg)
        {
            string resultCodeBuffer = new string('\0', 500);
            string resultMsgBuffer = new string('\0', 500);
            string causeBuffer = new string('\0', 2000);
            var ret = PP_ResetOrder3("0", "", out int causelength, causeBuffer, out int resultCodelength, resultCodeBuffer, out int resultMsglength, resultMsgBuffer);

            // The message and code are cut without a capacity check, so their lengths must be at
            // most 500.
            resultMsg = resultMsgBuffer.Substring(0, resultMsglength);
            resultCode = resultCodeBuffer.Substring(0, resultCodelength);

            // A zero or negative cause length gives an empty string instead of a Substring call.
            // For example, causelength 0 gives "", and 12 gives the first 12 chars.
            if (causelength > 0)
            {
                cause = causeBuffer.Substring(0, causelength);
            }
            else
            {
                cause = "";
            }

            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                PosMain mainWindow = (PosMain)Application.Current.MainWindow;
                mainWindow.DllExtTimerStart();
            }));


            return ret;
        }

        /// <summary>
        /// Encrypts inputString with a key supplied as modulus and exponent strings, returning the
        /// native status code and the encrypted text.
        /// </summary>
        public int GetRSAEncString(string inputString,
                                     string mod,
                                     string exp,
                                     out string resultString)
        {
            // A 3000-char output buffer. encTxtLength must not exceed it, since the cut below has
            // no capacity check.
            string encTxt = new string('\0', 3000);

            int ret;


            // The key parts are passed first and the input third, matching the native order rather
            // than this method's parameter order.
            ret = PP_reqEncrypt(mod,
                exp,
                inputString,
                out int encTxtLength,
                encTxt);

            resultString = encTxt.Substring(0, encTxtLength);

            return ret;
        }


        public void SetUrlConfig(string url, string port)
        {
        }


        /// <summary>
        /// Requests order info and returns the order sequence and QR string. All five outputs use
        /// the capacity-checked cut, so none of them throws on an oversized length.
        /// </summary>
        public int SendOrderInfo(string installment,
                                    string amount,
                                    string orderSequence,
                                    out string orderSeq,
                                    out string qrString,
                                    out string cause,
                                    out string resultCode,
                                    out string resultMsg)
        {
            // The cause buffer (2000) is passed before the result code and message buffers,
            // matching the native argument order.
            string orderSeqBuffer = new string('\0', 500);
            string qrStringBuffer = new string('\0', 500);
            string resultCodeBuffer = new string('\0', 500);
            string resultMsgBuffer = new string('\0', 500);
            string causeBuffer = new string('\0', 2000);
            // A zero return is not required before the timer restart below; the restart happens
            // for any result.
            var ret = PP_ReqOrderInfoForExe3(installment,
                                             amount,
                                             orderSequence,
                                             out int orderSeqLength,
                                             orderSeqBuffer,
                                             out int qrStringLength,
                                             qrStringBuffer,
                                             out int causeLength,
                                             causeBuffer,
                                             out int resultCodeLength,
                                             resultCodeBuffer,
                                             out int resultMsgLength,
                                             resultMsgBuffer);

            // Same rule as InitForExe: a length below 500 is cut to that length, otherwise the
            // whole 500-char buffer is returned.
            if (orderSeqLength < 500) orderSeq = orderSeqBuffer.Substring(0, orderSeqLength);
            else orderSeq = orderSeqBuffer;

            if (qrStringLength < 500) qrString = qrStringBuffer.Substring(0, qrStringLength);
            else qrString = qrStringBuffer;

            if (resultCodeLength < 500) resultCode = resultCodeBuffer.Substring(0, resultCodeLength);
            else resultCode = resultCodeBuffer;

            if (resultMsgLength < 500) resultMsg = resultMsgBuffer.Substring(0, resultMsgLength);
            else resultMsg = resultMsgBuffer;

            if (causeLength < 2000) cause = causeBuffer.Substring(0, causeLength);
            else cause = causeBuffer;

            // SOL-8701 결제 응답을 정상적으로 받은 상태에 jwt 토큰 만료로 인해 타이머를 중지 시키기 때문에 다시 시작 시켜줌
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // Restarts the main window timer synchronously on the UI thread before the native
                // result is returned.
                PosMain mainWindow = (PosMain)Application.Current.MainWindow;
                mainWindow.DllExtTimerStart();
            }));

            return ret;
        }


        public void setMQCallback(DllMessageHandler msghdr)
        {
            // The caller must keep msghdr referenced for as long as it stays registered. Passing
            // the handler field meets that, and PP_UnsetMQCallback in MQTT_DllDisconnect ends the
            // registration.
            PP_SetMQCallback(msghdr);
        }

        public void SerialportForceClose(string portString)
        {
            // The native status code is discarded, so callers cannot tell whether the port was
            // closed.
            PP_SerialportForceClose(portString);
        }

    }
}
