namespace EVTELIN.UIs.Components.Popup
{
    using CefSharp;
    using CefSharp.Wpf;
    using EVTELIN.Src.Comn;
    using EVTELIN.UIs.CustomControls;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Popup_TermsDetail.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class Popup_TermsDetail : PopupControl
    {
        /// <summary>
        /// The browser is created in code and placed into the Browser host, so the page loads only
        /// once Address is set.
        /// </summary>
        private ChromiumWebBrowser browser = new ChromiumWebBrowser();

        /// <summary>
        /// The agree action is handed to PopupControl, which decides when it runs.
        /// </summary>
        public Popup_TermsDetail(string contentUrl, Action agreeAction) : base(agreeAction)
        {
            InitializeComponent();

            Browser.Content = browser;
            browser.Address = contentUrl;
            // Each popup is built anew, so its browser is released once it leaves the page.
            Unloaded += (s, e) => browser.Dispose();

        }
    }
}
