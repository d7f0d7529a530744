/*
 * Receives JSON text, usually from a web page, and turns it into printed receipts, order sheets
 * and cancel slips. It can also close the hosting view. Each print method deserializes the text
 * into a `MenuOrder`, logs it and passes it to the shared `Util.printManager`. The two cancel
 * methods can also ask the main window, on its UI thread, to play a cancel sound. Any exception,
 * from parsing or printing, is reported through `App.fnExceptionSendSentry` and not rethrown, so
 * the caller never sees a failure.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using EVTELIN.Src;
using EVTELIN.Src.Comn;
using EVTELIN.Src.Dto.Menu;
using System;
using System.Windows;

namespace EVTELIN.Src
{
    public class JSHandler
    {
        private string _browserName = string.Empty;
        /// <summary>
        /// Stays NONE when the browser-name constructor is used, and closeWebView then does
        /// nothing.
        /// </summary>
        public EVTELIN.UIs.Components.OrderWindowMode _orderMode = UIs.Components.OrderWindowMode.NONE;

        public JSHandler(string browserName)
        {
            _browserName = browserName;
        }

        public JSHandler(EVTELIN.UIs.Components.OrderWindowMode ordermode)
        {
            _orderMode = ordermode;
        }


        public void closeWebView()
        {

            // `Dispatcher.Invoke` runs the block synchronously on the UI thread, where the main
            // window's view methods have to run.
            Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
            {
                // RECEIPT closes the receipt view and CANCEL closes the order-cancel view. Any
                // other mode, including NONE, leaves both open.
                switch (_orderMode)
                {
                    case UIs.Components.OrderWindowMode.RECEIPT:
                        ((PosMain)Application.Current.MainWindow).CloseReceiptView();
                        break;

                    case UIs.Components.OrderWindowMode.CANCEL:
                        ((PosMain)Application.Current.MainWindow).CloseOrderCancelView();
                        break;
                }
            }));
        }

        public void printReceipt(string objectString)
        {
            try
            {
                Util.consoleLog("receipt" + objectString);
                // Property names are camel-cased to match the page's JSON, whose dates read as
                // year/month/day and 24-hour time.
                MenuOrder info = JsonConvert.DeserializeObject<MenuOrder>(objectString, new JsonSerializerSettings
                {
                    DateFormatString = "yyyy/MM/dd HH:mm:ss",
                    ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                });

                Util.consoleLog(info.ToStringValue());
                Util.printManager.PrintReceipt(info);
            }
            catch (Exception ex)
            {
                // Reached for malformed JSON as well as for print errors. The error is reported
                // and the call returns normally.
                App.fnExceptionSendSentry(ex);
            }
        }

        public void printOrderReceipt(string objectString)
        {
            try
            {
                Util.consoleLog("printOrderReceipt" + objectString);
                // Uses the same date format and camel-case settings as printReceipt, but the order
                // goes to the smart-order receipt layout.
                MenuOrder info = JsonConvert.DeserializeObject<MenuOrder>(objectString, new JsonSerializerSettings
                {
                    DateFormatString = "yyyy/MM/dd HH:mm:ss",
                    ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                });

                Util.consoleLog(info.ToStringValue());
                Util.printManager.PrintSmartOrderReceipt(info);
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void printOrderSheet(string objectString)
        {
            try
            {
                Util.consoleLog("sheet" + objectString);
                // Uses the same settings again and prints the order sheet instead of a receipt.
                MenuOrder info = JsonConvert.DeserializeObject<MenuOrder>(objectString, new JsonSerializerSettings
                {
                    DateFormatString = "yyyy/MM/dd HH:mm:ss",
                    ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                });
                Util.consoleLog(info.ToStringValue());
                Util.printManager.PrintOrderSheet(info);
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void cancelOrder(string objectString)
        {
            try
            {
                Util.consoleLog("cancel" + objectString);
                // Only the camel-case resolver is set here; unlike the three print methods, no
                // `DateFormatString` is given.
                MenuOrder info = JsonConvert.DeserializeObject<MenuOrder>(objectString, new JsonSerializerSettings
                {
                    ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                });
                Util.consoleLog(info.ToStringValue());

                //매장 alert 메시지 사운드 출력
                if (!string.IsNullOrEmpty(info.IsSoundNeed) && info.IsSoundNeed == "Y")
                {
                    // The sound is queued on a pool task, which then marshals it onto the UI
                    // thread. PrintCancelReceipt below therefore starts without waiting for it,
                    // and the order of sound and printing is not fixed.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                        {
                            //매출 취소 음성
                            PosMain owner = (PosMain)Application.Current.MainWindow;
                            // `channelType` is "001" when the JSON leaves it out, because of the
                            // default in `MenuOrder`.
                            owner.PlayCancelNotificationSoundOnce(info.channelType, info.OrderType, info.OrderSeq);
                        }));
                    });
                }

                // Printing runs whether or not the sound branch was taken.
                Util.printManager.PrintCancelReceipt(info);
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        public void cancelOrderRenewal(string objectString)
        {
            try
            {
                Util.consoleLog("cancelOrderRenewal" + objectString);
                // Parsed exactly as in cancelOrder; only the printing that follows differs.
                MenuOrder info = JsonConvert.DeserializeObject<MenuOrder>(objectString, new JsonSerializerSettings
                {
                    ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
                });
                Util.consoleLog(info.ToStringValue());

                //매장 alert 메시지 사운드 출력
                if (!string.IsNullOrEmpty(info.IsSoundNeed) && info.IsSoundNeed == "Y")
                {
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                        {
                            //매출 취소 음성
                            PosMain owner = (PosMain)Application.Current.MainWindow;
                            owner.PlayCancelNotificationSoundOnce(info.channelType, info.OrderType, info.OrderSeq);
                        }));
                    });
                }

                // The cancel order sheet prints first and the cancel receipt second. If the sheet
                // throws, the receipt is not printed and the exception goes to the catch below.
                Util.printManager.PrintCancelOrderSheet(info);
                Util.printManager.PrintCancelOrderReceipt(info);
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }
    }
}
