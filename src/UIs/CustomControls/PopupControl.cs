/*
 * An in-window modal dialog. ShowHandlerDialog shows the message, disables the parent element and
 * pumps the dispatcher until a button or backdrop handler calls HideHandlerDialog, then returns
 * _result. SetParent must run before showing, because both show and hide use _parent.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EVTELIN.UIs.Comn;
using static EVTELIN.Src.Util;
namespace EVTELIN.UIs.CustomControls
{
    public class PopupControl : UserControl
    {
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(PopupControl), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Taken from App.Navigation at construction; only GoMainButton_Click uses it.
        /// </summary>
        private readonly INavigationService navigationService;
        /// <summary>
        /// Runs on OK while the dialog is still showing. cancelAction runs on Cancel after hiding.
        /// </summary>
        internal Action action;
        internal Action cancelAction;

        public PopupControl()
        {
            navigationService = App.Navigation;
        }

        public PopupControl(Action clickAction) : this()
        {
            action = clickAction;
        }

        public PopupControl(Action clickAction, Action cancelAction) : this()
        {
            action = clickAction;
            this.cancelAction = cancelAction;
        }

        private UIElement _parent;
        public void SetParent(UIElement parent)
        {
            _parent = parent;
        }

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        /// <summary>
        /// Set by HideHandlerDialog to end the wait loop in ShowHandlerDialog.
        /// </summary>
        protected bool _hideRequest = false;
        protected bool _result = false;

        public bool ShowHandlerDialog(string message)
        {
            Message = message;
            Visibility = Visibility.Visible;
            _parent.IsEnabled = false;

            _hideRequest = false;
            _result = false;
            while (!_hideRequest)
            {
                // During dispatcher shutdown the loop stops and returns whatever _result holds.
                if (this.Dispatcher.HasShutdownStarted || this.Dispatcher.HasShutdownFinished)
                {
                    // rude abortion of dialog processing
                    break;
                }
                else
                {
                    // Let the dispatcher process pending work so the UI stays responsive
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new ThreadStart(delegate { }));

                    // Make the current thread wait for 20 ms before continuing this loop
                    Thread.Sleep(20);
                }
            }

            return _result;
        }

        protected void HideHandlerDialog()
        {
            _hideRequest = true;
            Visibility = Visibility.Hidden;
            _parent.IsEnabled = true;
        }

        protected void OkButton_Click(object sender, RoutedEventArgs e)
        {
            action?.Invoke();
            _result = true;
            HideHandlerDialog();
        }

        /// <summary>
        /// Counts as a positive result, then leaves for the page named "MainTabPage".
        /// </summary>
        protected void GoMainButton_Click(object sender, RoutedEventArgs e)
        {
            consoleLog("Enter GoMainButton_Click");
            _result = true;
            HideHandlerDialog();
            string newPage = "MainTabPage";
            navigationService.Navigate(newPage);
        }

        /// <summary>
        /// Hides first, so cancelAction runs with the parent enabled again.
        /// </summary>
        protected void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            _result = false;
            HideHandlerDialog();
            cancelAction?.Invoke();
        }

        /// <summary>
        /// A click on the backdrop closes the dialog and keeps _result, which each show starts as
        /// false.
        /// </summary>
        protected void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e) => HideHandlerDialog();
    }
}
