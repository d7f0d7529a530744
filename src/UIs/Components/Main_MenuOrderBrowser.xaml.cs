/*
 * Hosts a CefSharp Chromium browser inside a WPF user control and drives it from the host. The
 * Loaded handler puts the browser in the control, exposes a JSHandler to page script as mdpyPcpos,
 * and hooks console, visibility and frame-load events. Setting menuOrderUrl navigates the browser.
 * Hiding the control outside preload mode loads about:blank, and the frame-load handler then runs
 * closeAction, so a hide ends in the close callback. ReloadOrder and OrderMainClick run scripts in
 * the loaded page, and the close button picks a PosMain close method from _winMode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Resources;
using EVTELIN.Resources;
using EVTELIN.Src;
using System.ComponentModel;
using System.Windows.Interop;
using System.Runtime.InteropServices; //DllImport
using System.Security.Policy;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using CefSharp;
using CefSharp.Wpf;

namespace EVTELIN.UIs.Components
{
    /// <summary>
    /// Main_MenuOrderBrowser.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Main_MenuOrderBrowser : UserControl, INotifyPropertyChanged
    {
        private static readonly ResourceManager apiSource = Api_Resources.ResourceManager;

        public static readonly DependencyProperty menuOrderUrlProperty =
            DependencyProperty.Register("menuOrderUrl", typeof(string), typeof(Main_MenuOrderBrowser), new FrameworkPropertyMetadata(string.Empty));

        public string currentOrderSeq;
        /// <summary>
        /// Created with the control but shown only once Loaded places it in BrowserInner;
        /// DisposeBrowser releases it and sets the field to null.
        /// </summary>
        public ChromiumWebBrowser browser = new ChromiumWebBrowser();
        /// <summary>
        /// When true, hiding the control keeps the current page instead of blanking it, so the hide
        /// does not lead to closeAction.
        /// </summary>
        public Boolean _preLoadMode = false;

        /// <summary>
        /// Copied by value into the JSHandler when Loaded runs, so page script only sees a mode set
        /// before then; Button_Click reads the current value on each click.
        /// </summary>
        public OrderWindowMode _winMode = OrderWindowMode.NONE;
        private Boolean _isOnOrderUrl = false;

        public Main_MenuOrderBrowser()
        {
            InitializeComponent();
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            BrowserInner.Content = browser;
            // Legacy binding lets page script use the registered object without first calling
            // CefSharp.BindObjectAsync; isAsync false makes its methods return results to script
            // synchronously.
            browser.JavascriptObjectRepository.Settings.LegacyBindingEnabled = true;
            browser.JavascriptObjectRepository.Register("mdpyPcpos", new JSHandler(_winMode), isAsync: false, options: null);
            browser.WpfKeyboardHandler = new CefSharp.Wpf.Experimental.WpfImeKeyboardHandler(browser);
            browser.ConsoleMessage += OnBrowserConsoleMessage;
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(Main_MenuOrderBrowser_IsVisibleChanged);
            browser.FrameLoadEnd += Browser_FrameLoadEnd;
        }

        public Action closeAction;
        /// <summary>
        /// CEF raises this off the UI thread, so the check runs through the dispatcher; it tests
        /// the browser's address rather than the event's frame, so any finished load while blank
        /// runs the callback.
        /// </summary>
        private void Browser_FrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                if (browser.Address == "about:blank")
                {
                    closeAction?.Invoke();
                }
            }));
        }

        /// <summary>
        /// Only the hide transition acts: NewValue false outside preload mode sends the browser to
        /// about:blank, which then fires Browser_FrameLoadEnd and closeAction.
        /// </summary>
        private void Main_MenuOrderBrowser_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                if (!_preLoadMode)
                {
                    browser.Address = "about:blank";
                }
            }
        }

        private void OnBrowserConsoleMessage(object sender, ConsoleMessageEventArgs args)
        {
            Util.consoleLog($"BrowserConsoleMessage Line: {args.Line}, Source: {args.Source}, Message: {args.Message}");
        } 

        public string menuOrderUrl
        {
            get { return (string)GetValue(menuOrderUrlProperty); }
            // Navigation happens in this CLR setter, before the value is stored; a value applied
            // through SetValue directly, as WPF bindings do, is stored without navigating. On an
            // exception the property keeps its old value and the browser goes to about:blank,
            // which in turn runs closeAction.
            set
            {
                try
                {
                    this.browser.Address = value;
                    Util.consoleLog("!!!!!! menuOrderUrl Set !!!!!!!!!" + this.browser.Address);
                    Util.consoleLog("!!!!!! menuOrderUrl Set !!!!!!!!!" + _winMode.ToString());
                    // The flag comes from the merchant setting in Util.PosInfo, not from the URL
                    // just set, and each set raises PropertyChanged even when unchanged.
                    isOnOrderUrl = Util.PosInfo.IsOnSmartOrderMerchant;
                    SetValue(menuOrderUrlProperty, value);
                }
                catch (Exception ex)
                {
                    Util.consoleLog("!!!!!! menuOrderUrl Set Exception !!!!!!!!!" + ex.ToString());
                    this.browser.Address = "about:blank";
                }
            }
        }

        public Boolean isOnOrderUrl
        {
            get
            {
                return _isOnOrderUrl;
            }
            set
            {
                _isOnOrderUrl = value;
                OnPropertyChanged("isOnOrderUrl");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The main window must be a PosMain or the cast throws; in NONE mode the click does
        /// nothing.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            switch (_winMode)
            {
                case OrderWindowMode.ORDER:
                    PosMain Main = (PosMain)Application.Current.MainWindow;
                    Main.CloseSOManagementView();
                    break;
                case OrderWindowMode.RECEIPT:
                    Main = (PosMain)Application.Current.MainWindow;
                    Main.CloseReceiptView();
                    break;
                case OrderWindowMode.CANCEL:
                    Main = (PosMain)Application.Current.MainWindow;
                    Main.CloseOrderCancelView();
                    break;
            }
        }

        /// <summary>
        /// Calls reloadOrderEventFn, which the loaded page must define. The returned task is not
        /// awaited, so the catch only sees exceptions thrown while starting the call; script errors
        /// stay in the task.
        /// </summary>
        public void ReloadOrder(String orderSeq)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    browser.EvaluateScriptAsync($"reloadOrderEventFn();");
                }
                catch
                {
                    Util.consoleLog("!!!!!! ReloadOrderEventFn Exception !!!!!!!!!");
                }
            }));
        }

        public void OrderMainClick()
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    // '주문내역' 텍스트를 포함하는 a 태그를 선택
                    String script = $"var element = document.evaluate('//a[contains(text(), \"주문내역\")]', document, null, XPathResult.FIRST_ORDERED_NODE_TYPE, null).singleNodeValue; if (element) {{ element.click(); }}";
                    // Both scripts are sent without waiting for the first to finish, so the second
                    // searches the page as it stands right after the link click; it clicks the
                    // first .btn span whose text contains its label and stops.
                    browser.EvaluateScriptAsync(script);

                    script = $"\r\n" +
                            $"                        var buttons = document.querySelectorAll('.btn span');\r\n" +
                            $"                        for (var i = 0; i < buttons.length; i++) {{\r\n" +
                            $"                            if (buttons[i].textContent.includes('새로고침')) {{\r\n" +
                            $"                                buttons[i].click();\r\n" +
                            $"                                break;\r\n" +
                            $"                            }}\r\n" +
                            $"                        }}\r\n" +
                            $"                    ";
                    browser.EvaluateScriptAsync(script);
                }
                catch
                {
                    Util.consoleLog("!!!!!! OrderMainClick Exception !!!!!!!!!");
                }
            }));
        }

        /// <summary>
        /// The null check makes a second call harmless; afterwards the browser field is null for
        /// every other member.
        /// </summary>
        public void DisposeBrowser()
        {
            if (browser != null)
            {
                browser.Dispose();
                browser = null;
            }
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
        }
    }

}
