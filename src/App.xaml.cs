using log4net;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using EVTELIN.Globalization;
using EVTELIN.Src;
using EVTELIN.Src.Comn;
using System.Security.AccessControl;
using EVTELIN.Src.Dto;
using CefSharp;
using Microsoft.Win32;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.UIs.Comn;
using EVTELIN.UIs.Pages;
using SharpRaven;
using SharpRaven.Data;
using CefSharp.Wpf;

namespace EVTELIN
{
    /// <summary>
    /// App.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class App : Application
    {
        public static NavigationService Navigation;
        public App()
        {
            var setting = new CefSharp.Wpf.CefSettings();
            setting.CefCommandLineArgs.Add("disable-gpu", "1");
            setting.UserAgent = "modnpcpos";
            Cef.Initialize(setting);

            Startup += new StartupEventHandler(App_StartUp);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(ProcessExitHandler);
            SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exc = e.ExceptionObject as Exception;

            Util.consoleLog("CurrentDomain_UnhandledException : " + exc.Message);
            Util.consoleLog(exc.StackTrace ?? "");

            fnExceptionSendSentry(exc);
            fnSendLogOut();
        }

        void ProcessExitHandler(object sender, EventArgs e)
        {
            Util.consoleLog("프로그램이 종료되었습니다.");
        }

        void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            Util.consoleLog("Windows 세션 종료 이벤트를 감지했습니다.");
            fnSendLogOut();
            Cef.Shutdown();
            Environment.Exit(0);
        }

        public static void fnSendLogOut()
        {
            if (DllHandler.Instance != null)
            {
                Util.consoleLog("DllHandler.Instance Not NULL");
                try
                {
                    DllHandler.Instance.StopListeningDll();
                    Util.consoleLog("DllHandler.Instance.StopListeningDll()");

                    Logout_Req req = new Logout_Req()
                    {
                        fixedCode = Util.PosInfo.FixedCode,
                    };
                    APICaller.SendCallAsync(
                        APIName.API_LOGOUT, req,
                        (Common_Res res) =>
                        {
                            Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                            new System.Action(() =>
                            {
                                Util.consoleLog("Send LogOut");
                            }));
                        }, "abnormal"
                    );
                }
                catch (Exception exc)
                {
                    fnExceptionSendSentry(exc);
                    try
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new System.Action(() =>
                        {
                            ((PosMain)System.Windows.Application.Current.MainWindow).stopAlive();
                            ((PosMain)System.Windows.Application.Current.MainWindow).DllExtTimerStop();
                            CefSharp.Cef.Shutdown();
                            Environment.Exit(0);
                        }));
                    }
                    catch (Exception shutdownExc)
                    {
                        fnExceptionSendSentry(shutdownExc);
                    }
                    fnExceptionSendSentry(exc);
                }
            }
        }
        public static void fnExceptionSendSentry(Exception exception)
        {
            try
            {
                string dns = "https://SENTRY_PUBLIC_KEY@sentry.example/10";
                RavenClient ravenClient = new RavenClient(dns);
#if DEBUG
                ravenClient.Environment = "dev";
#else
                ravenClient.Environment = "prod";
#endif
                ravenClient.Capture(new SentryEvent(exception));
            }
            catch (Exception exc)///예외가 발생해도 우선 넘어갅니다.
            {
                Util.consoleLog(exc.StackTrace ?? "");
            }
        }
        public static void fnMessgeSendSentry(string msg)
        {

            try
            {
                string dns = "https://SENTRY_PUBLIC_KEY@sentry.example/10";
                RavenClient ravenClient = new RavenClient(dns);
#if DEBUG
                ravenClient.Environment = "dev";
#else
                ravenClient.Environment = "prod";
#endif
                ravenClient.Capture(new SentryEvent(msg));
            }
            catch (Exception exc)///예외가 발생해도 우선 넘어갅니다.
            {
                Util.consoleLog(exc.StackTrace ?? "");
            }
        }
        private void App_StartUp(object sender, StartupEventArgs e)
        {
            #region logger를 위한 Configuration 설정
            log4net.Config.XmlConfigurator.Configure();
            if (!IsAdministrator())
            {
                Util.consoleLog(":::::NOT ADMIN::::::");
            }
            #endregion

            Guid g = new Guid("5DFA9421-79F4-464F-9385-094D99F8AFCB");
            // 저장된 언어로 시작한다 (저장된 값이 없으면 ko-KR)
            UiUtill.locale = "en-US".Equals(ConfigUtil.LoadConfig(CONFIG_KEY.locale)) ? "en-US" : "ko-KR";
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(UiUtill.locale);
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(UiUtill.locale);
            try
            {
                for (int i = 0; i != e.Args.Length; i++)
                {
                    if (e.Args[i] == "RESTART")
                    {
                        Util.isRestarted = true;
                    }
                }

                if (Util.isRestarted || SingleInstanceManager.VerifySingleInstace(g))
                {
                    if (Util.isRestarted)
                    {
                        int maxCount = 10;
                        var cnt = 0;
                        while (!SingleInstanceManager.VerifySingleInstace(g))
                        {
                            cnt++;
                            if (cnt >= maxCount)
                                break;
                            TaskUtil.Delay(1000).Wait();
                        }
                    }
                    SingleInstanceManager.OtherInstanceStarted +=
                               new StartupEventHandler(OnOtherInstanceStarted);

                    //main 보여주기
                    Util.PosInfo = new PosInfo()
                    {
                        DeviceID = DeviceIDUtill.GetID(),
                        TempDeviceID = DeviceIDUtill.GetOldID(),
                    };
                    PosMain posMainFrame = new PosMain();
                    posMainFrame.Show();
                    Navigation = new NavigationService(posMainFrame.MainWindowFrame);
                    Navigation.Navigate<LoginPage>();
                }
                else
                {
                    MessageBox.Show(Message.ERROR_POSALREADYRUNNING);
                    Cef.Shutdown();
                    Environment.Exit(0);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Message.ERROR_POSERROR + exc.Message + " , " + exc.StackTrace + "," + exc.Source);
                fnExceptionSendSentry(exc);
                Cef.Shutdown();
                Current.Shutdown();
            }

            var culture = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
            culture.DateTimeFormat.ShortDatePattern = "yyyy.MM.dd";

            Thread.CurrentThread.CurrentCulture = culture;
        }

        private static void OnOtherInstanceStarted(object sender, StartupEventArgs e)
        {
            Window window = Current.MainWindow;

            //창 보여주기
            window.Show();
            window.Activate();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);

            Current.Shutdown();
        }
        public static bool IsAdministrator()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);

            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
