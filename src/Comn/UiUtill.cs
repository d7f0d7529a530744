/*
 * Provides UI helpers: switching the display language, opening web pages through the system's URL
 * handler, and showing or closing popups on the main window. The popup helpers move each call onto
 * the UI thread with Dispatcher.Invoke, so background threads can use them. They pass the work on
 * to PosMain methods. The language state lives in the static locale field, which must be set
 * before ChangeLocale runs.
 */
using log4net;
using EVTELIN.Resources;
using EVTELIN.UIs.CustomControls;
using System;
using System.IO.Ports;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace EVTELIN.Src.Comn
{
    public class UiUtill
    {
        /// <summary>
        /// Holds the current culture name; a null value makes ChangeLocale throw at Equals.
        /// </summary>
        public static String locale;
        /// <summary>
        /// Toggles between two cultures: ko-KR becomes en-US, and any other value, including en-US,
        /// becomes ko-KR. The new value is saved to config before RestartForLogout is called.
        /// </summary>
        public static void ChangeLocale()
        {
            Util.consoleLog("CURRENT LOCALE :: " + locale);
            if(locale.Equals("ko-KR"))
            {

                // Both CurrentCulture and CurrentUICulture are set, covering formatting and
                // resource lookup, but only for the calling thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                locale = "en-US";
                ConfigUtil.SaveConfig(CONFIG_KEY.locale, "en-US");
            }
            else
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ko-KR");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ko-KR");
                locale = "ko-KR";
                ConfigUtil.SaveConfig(CONFIG_KEY.locale, "ko-KR");
            }
            Util.RestartForLogout();
        }

        /// <summary>
        /// Opens URLProd followed by the resource string named after the enum value. No separator
        /// is added, so each resource path must supply its own slash, and a missing resource leaves
        /// only the host. Process.Start hands the URL to the system's default handler.
        /// </summary>
        public static void openBrowser(URLName name)
        {
            ResourceManager resourceManager = EVTELIN.Properties.Resources.ResourceManager;

            String host = "";
            host = EVTELIN.Properties.Resources.URLProd;

            String targetUrl = host + resourceManager.GetString(name.ToString());
            System.Diagnostics.Process.Start(targetUrl);
        }

        public static void showLoadingPopup()
        {
            try
            {
                // Invoke is synchronous, so the caller waits until PosMain has shown the popup. If
                // the main window is not a PosMain, the cast fails inside the delegate; that
                // exception, like any other from the dispatch, is reported here rather than
                // rethrown.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                  new Action(
                    delegate ()
                    {
                        ((PosMain)Application.Current.MainWindow).showPopup();
                    }
                ));
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        /// <summary>
        /// Follows the same dispatch and error handling, calling PosMain.showPaymentWaiting.
        /// </summary>
        public static void showPaymentWaiting()
        {
            try
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                  new Action(
                    delegate ()
                    {
                        ((PosMain)Application.Current.MainWindow).showPaymentWaiting();
                    }
                ));
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        /// <summary>
        /// Follows the same dispatch and error handling as showLoadingPopup; closing runs
        /// PosMain.closePopup.
        /// </summary>
        public static void closeLoadingPopup()
        {
            try
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                                   new Action(
                                     delegate ()
                                     {
                                         ((PosMain)Application.Current.MainWindow).closePopup();
                                     }
                                 ));
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        /// <summary>
        /// The delegate captures the message and passes it unchanged to PosMain.showMsgPopup on the
        /// UI thread.
        /// </summary>
        public static void showMsgPopup(String msg)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                                        new Action(
                                        delegate ()
                                        {
                                            ((PosMain)Application.Current.MainWindow).showMsgPopup(msg);
                                        }
                                    ));
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }

        /// <summary>
        /// The caller-supplied control is passed to PosMain.showCustomPopup on the UI thread, with
        /// the same error handling.
        /// </summary>
        public static void showCustomPopup(PopupControl control)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                                        new Action(
                                        delegate ()
                                        {
                                            ((PosMain)Application.Current.MainWindow).showCustomPopup(control);
                                        }
                                    ));
            }
            catch (Exception ex)
            {
                App.fnExceptionSendSentry(ex);
            }
        }
    }
}
