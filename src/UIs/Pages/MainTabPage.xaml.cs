/*
 * The main tab page. It sets MainTabViewModel as its DataContext and decides on each mouse press
 * whether the main window's on-screen keypad is open. On Loaded it drops the newest journal entry,
 * so the page it came from cannot be returned to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using static EVTELIN.Src.Comn.ConfigUtil;
using EVTELIN.Src.Comn;
using EVTELIN.UIs.ViewModel;
using EVTELIN.UIs.Views;
using EVTELIN.Globalization;
using static EVTELIN.Src.Util;
using EVTELIN.UIs.Test;
using System.Windows.Threading;
using EVTELIN.UIs.CustomControls;
using EVTELIN.Src.DllApiObject;
using System.Windows.Media.Animation;
using System.ServiceModel;

namespace EVTELIN.UIs.Pages
{
    /// <summary>
    /// MainTabPage.xaml에 대한 상호 작용 논리
    /// </summary>
    /// 

    public partial class MainTabPage : NonNavigationPage
    {
        public System.Windows.Forms.NotifyIcon noti;
        
        
        
        public MainTabPage()
        {
           
                InitializeComponent();
                DataContext = new MainTabViewModel(ModalDialogParent);

        }
        private void Page_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press on Main_view closes the keypad. A press on the keyboard or status bar leaves
            // it as it is.
            FrameworkElement element = e.Source as FrameworkElement;
            if (element is Main_view)
            {
                ((PosMain)Application.Current.MainWindow).KeyPadOpen(false);
                return;
            }
            if (element != null)
            {
                if( element.GetType() == typeof(WpfKeyboard.keyboard) ||  element.GetType() == typeof(Components.Top_Status_Bar)) return;

                if (element is TextBox || element.GetType() == typeof(PasswordBox))
                {
                    // User clicked on a text box, show keyboard
                    ((PosMain)Application.Current.MainWindow).KeyPadOpen(true);
                }
                else
                {
                    // loop through all templated parents to see if any of them are text field
                    for (FrameworkElement parent = e.OriginalSource as FrameworkElement; parent != null; parent = parent.TemplatedParent as FrameworkElement)
                    {
                        // TextBoxBase also matches RichTextBox. For example, a press that lands on
                        // the ScrollViewer inside a TextBox template reaches the TextBox through
                        // TemplatedParent and opens the keypad.
                        if (parent is TextBoxBase || parent is PasswordBox)
                        {
                            // show keyboard
                            ((PosMain)Application.Current.MainWindow).KeyPadOpen(true);
                            return;
                        }
                    }

                    // if nothing found, hide keyboard
                    ((PosMain)Application.Current.MainWindow).KeyPadOpen(false);
                }
              
            }

        }
       

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // NavigationService is set by the time Loaded fires. Removing the back entry takes the
            // previous page out of the journal, so NonNavigationPage's block on Back is not the
            // only guard.
            NavigationService.RemoveBackEntry();
            
        }
    }
}
