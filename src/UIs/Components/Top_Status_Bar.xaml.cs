/*
 * Implements a top status bar whose captions, visibility flags and ICommand slots are dependency
 * properties for a hosting view to bind, while two handlers act directly. Pressing the drag area
 * moves the PosMain main window. The keypad button flips the on-screen keyboard setting, both in
 * the saved configuration and in PosInfo. testVisible starts false from the constructor, and every
 * command stays null until something assigns it.
 */
using EVTELIN.Src.Comn;
using static EVTELIN.Src.Util;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Components
{
    /// <summary>
    /// Interaction logic for Top_Status_Bar.xaml
    /// </summary>
    public partial class Top_Status_Bar : UserControl
    {
        public Top_Status_Bar()
        {
            InitializeComponent();
            // A local value set here takes precedence over any style setter for testVisible, so
            // showing that element needs a binding or an explicit assignment after construction.
            testVisible = false;
        }

        /// <summary>
        /// Unlike the other properties, this field is private, so outside code reaches the value
        /// only through the statusLabelVisible wrapper or through the registered name in markup.
        /// </summary>
        private static readonly DependencyProperty statusLabelVisibleProperty =
            DependencyProperty.Register("statusLabelVisible", typeof(bool), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(null));

        public bool statusLabelVisible
        {
            get { return (bool)GetValue(statusLabelVisibleProperty); }
            set { SetValue(statusLabelVisibleProperty, value); }
        }

        /// <summary>
        /// KeyPadOpen is a separate bindable flag. keypadBtn_Click does not touch it and changes
        /// PosInfo.IsOskAvailable instead.
        /// </summary>
        public static readonly DependencyProperty KeyPadOpenProperty = DependencyProperty.Register
            ("KeyPadOpen", typeof(bool), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(null));
        public bool KeyPadOpen
        {
            get { return (bool)GetValue(KeyPadOpenProperty); }
            set { SetValue(KeyPadOpenProperty, value); }
        }

        public static readonly DependencyProperty titleLogoVisibleProperty =
            DependencyProperty.Register("titleLogoVisible", typeof(bool), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(null));
        public bool titleLogoVisible
        {
            get { return (bool)GetValue(titleLogoVisibleProperty); }
            set { SetValue(titleLogoVisibleProperty, value); }
        }

        public static readonly DependencyProperty logoutBtnVisibleProperty =
            DependencyProperty.Register("logoutBtnVisible", typeof(bool), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(null));

        public bool logoutBtnVisible
        {
            get { return (bool)GetValue(logoutBtnVisibleProperty); }
            set { SetValue(logoutBtnVisibleProperty, value); }
        }

        public static readonly DependencyProperty refreshBtnVisibleProperty =
            DependencyProperty.Register("refreshBtnVisible", typeof(bool), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(null));

        public bool refreshBtnVisible
        {
            get { return (bool)GetValue(refreshBtnVisibleProperty); }
            set { SetValue(refreshBtnVisibleProperty, value); }
        }

        /// <summary>
        /// String captions default to an empty string rather than null, so bound labels show
        /// nothing until a value arrives.
        /// </summary>
        public static readonly DependencyProperty affTextCaptionProperty = DependencyProperty.Register
            ("AffText", typeof(string), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(string.Empty));
        public string AffText
        {
            get { return (string)GetValue(affTextCaptionProperty); }
            set { SetValue(affTextCaptionProperty, value); }
        }

        public static readonly DependencyProperty statusTextCaptionProperty = DependencyProperty.Register
            ("StatusText", typeof(string), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(string.Empty));
        public string StatusText
        {
            get { return (string)GetValue(statusTextCaptionProperty); }
            set { SetValue(statusTextCaptionProperty, value); }
        }

        public static readonly DependencyProperty TestLabelCaptionProperty = DependencyProperty.Register
            ("TestLabel", typeof(string), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(string.Empty));
        public string TestLabel
        {
            get { return (string)GetValue(TestLabelCaptionProperty); }
            set { SetValue(TestLabelCaptionProperty, value); }
        }

        public static readonly DependencyProperty testVisibleProperty =
            DependencyProperty.Register("testVisible", typeof(bool), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(null));

        public bool testVisible
        {
            get { return (bool)GetValue(testVisibleProperty); }
            set { SetValue(testVisibleProperty, value); }
        }

        /// <summary>
        /// DragMove requires the left button to be pressed, which holds inside this handler. It
        /// moves Application.Current.MainWindow cast to PosMain, which is not necessarily the
        /// window hosting this bar.
        /// </summary>
        private void dragArea_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (Application.Current.MainWindow as PosMain).DragMove();
        }

        /// <summary>
        /// The value saved is the opposite of the current flag, and the flag is then inverted, so
        /// the stored setting and the in-memory flag agree. For example, with IsOskAvailable true,
        /// "False" is saved under oskAvailable and the flag becomes false. Because saving comes
        /// first, a throwing SaveConfig leaves the flag unchanged.
        /// </summary>
        private void keypadBtn_Click(object sender, RoutedEventArgs e)
        {
            if (PosInfo.IsOskAvailable)
            {
                ConfigUtil.SaveConfig(CONFIG_KEY.oskAvailable, Boolean.FalseString);
            }
            else
            {
                ConfigUtil.SaveConfig(CONFIG_KEY.oskAvailable, Boolean.TrueString);
            }
            PosInfo.IsOskAvailable = !PosInfo.IsOskAvailable;
        }

        /// <summary>
        /// No code in this class invokes the command properties, so acting on them is left to
        /// whatever element binds to them. Each stays null until a command is bound or assigned.
        /// </summary>
        public static readonly DependencyProperty CloseCommandProperty = DependencyProperty.Register
            ("CloseCommand", typeof(ICommand), typeof(Top_Status_Bar));
        public ICommand CloseCommand
        {
            get { return (ICommand)GetValue(CloseCommandProperty); }
            set { SetValue(CloseCommandProperty, value); }
        }

        /// <summary>
        /// Registered with explicit null metadata, which gives the same null default as the command
        /// properties registered without metadata.
        /// </summary>
        public static readonly DependencyProperty KeyPadCommandProperty = DependencyProperty.Register
            ("KeyPadCommand", typeof(ICommand), typeof(Top_Status_Bar),
            new FrameworkPropertyMetadata(null));
        public ICommand KeyPadCommand
        {
            get { return (ICommand)GetValue(KeyPadCommandProperty); }
            set { SetValue(KeyPadCommandProperty, value); }
        }

        public static readonly DependencyProperty LogoutCommandProperty = DependencyProperty.Register
            ("LogoutCommand", typeof(ICommand), typeof(Top_Status_Bar));
        public ICommand LogoutCommand
        {
            get { return (ICommand)GetValue(LogoutCommandProperty); }
            set { SetValue(LogoutCommandProperty, value); }
        }

        public static readonly DependencyProperty OrderRefreshCommandProperty = DependencyProperty.Register
            ("OrderRefreshCommand", typeof(ICommand), typeof(Top_Status_Bar));
        public ICommand OrderRefreshCommand
        {
            get { return (ICommand)GetValue(OrderRefreshCommandProperty); }
            set { SetValue(OrderRefreshCommandProperty, value); }
        }

        public static readonly DependencyProperty WebBrowserOpenCommandProperty = DependencyProperty.Register
            ("WebBrowserOpenCommand", typeof(ICommand), typeof(Top_Status_Bar));
        public ICommand WebBrowserOpenCommand
        {
            get { return (ICommand)GetValue(WebBrowserOpenCommandProperty); }
            set { SetValue(WebBrowserOpenCommandProperty, value); }
        }

        public static readonly DependencyProperty MenuCommandProperty = DependencyProperty.Register
            ("MenuCommand", typeof(ICommand), typeof(Top_Status_Bar));
        public ICommand MenuCommand
        {
            get { return (ICommand)GetValue(MenuCommandProperty); }
            set { SetValue(MenuCommandProperty, value); }
        }

        private void Button_TextInput(object sender, TextCompositionEventArgs e)
        {

        }
    }
}
