// Stand-in for CefSharp / CefSharp.Wpf (the Chromium browser control; not served here).
// There is no renderer: ChromiumWebBrowser keeps its Address and reports a finished load for each
// new address, so the program's own load/close handling (about:blank closes the view) still runs.
// Pages are not shown, scripts are not run and no console messages arrive.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CefSharp
{
    public static class Cef
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static bool Initialize(CefSharp.Wpf.CefSettings settings)
        {
            Log.Info("Cef stand-in initialized (no renderer), UserAgent: " + settings.UserAgent);
            return true;
        }

        public static void Shutdown()
        {
            // The stand-in starts no browser process, so there is nothing to shut down.
        }
    }

    public class ConsoleMessageEventArgs : EventArgs
    {
        public string Message { get; }
        public string Source { get; }
        public int Line { get; }
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
    }

    public class JavascriptBindingSettings
    {
        public bool LegacyBindingEnabled { get; set; }
    }

    public class BindingOptions
    {
    }

    public class JavascriptObjectRepository
    {
        public JavascriptBindingSettings Settings { get; } = new JavascriptBindingSettings();

        /// <summary>
        /// Without a renderer no page calls the object, so nothing is kept.
        /// </summary>
        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
        }
    }

    public class JavascriptResponse
    {
    }

    public static class WebBrowserExtensions
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static Task<JavascriptResponse> EvaluateScriptAsync(this CefSharp.Wpf.ChromiumWebBrowser browser, string script)
        {
            Log.Debug("Cef stand-in: script not run (no renderer): " + script);
            return Task.FromResult(new JavascriptResponse());
        }
    }
}

namespace CefSharp.Wpf
{
    public class CefSettings
    {
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
        public string UserAgent { get; set; }
    }

    public class ChromiumWebBrowser : Control, IDisposable
    {
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register("Address", typeof(string), typeof(ChromiumWebBrowser),
            new FrameworkPropertyMetadata(null, OnAddressChanged));

        private bool disposed;

        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        public CefSharp.JavascriptObjectRepository JavascriptObjectRepository { get; } = new CefSharp.JavascriptObjectRepository();

        public CefSharp.Wpf.Experimental.WpfImeKeyboardHandler WpfKeyboardHandler { get; set; }

        public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>
        /// Each new address counts as one finished load. The event is raised later through the
        /// dispatcher, as a real load finishes after the setter has returned.
        /// </summary>
        private static void OnAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChromiumWebBrowser browser = (ChromiumWebBrowser)d;
            if (browser.disposed)
            {
                return;
            }
            browser.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (!browser.disposed)
                {
                    browser.FrameLoadEnd?.Invoke(browser, new FrameLoadEndEventArgs());
                }
            }));
        }

        public void Dispose()
        {
            disposed = true;
            FrameLoadEnd = null;
            ConsoleMessage = null;
        }
    }
}

namespace CefSharp.Wpf.Experimental
{
    public class WpfImeKeyboardHandler
    {
        /// <summary>
        /// Without a renderer there is no text input to hand on, so the browser is not kept.
        /// </summary>
        public WpfImeKeyboardHandler(CefSharp.Wpf.ChromiumWebBrowser owner)
        {
        }
    }
}
