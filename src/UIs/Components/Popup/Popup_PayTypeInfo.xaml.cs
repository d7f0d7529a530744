using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.Components.Popup
{
    /// <summary>
    /// Popup_PayTypeInfo.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_PayTypeInfo : CustomControls.PopupControl
    {
        /// <summary>
        /// One browser instance per popup, created with the field so it exists before the
        /// constructor places it in the Browser holder.
        /// </summary>
        private CefSharp.Wpf.ChromiumWebBrowser browser = new CefSharp.Wpf.ChromiumWebBrowser();

        public Popup_PayTypeInfo(string contentUrl)
        {
            InitializeComponent();

            Browser.Content = browser;
            // The address is set after the browser is attached, so loading starts with the browser
            // already in the popup's visual tree.
            browser.Address = contentUrl;
            // Each popup is built anew, so its browser is released once it leaves the page.
            Unloaded += (s, e) => browser.Dispose();
        }
    }
}
