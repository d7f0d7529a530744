/*
 * The registration page. Both constructors set a RegisterPage_ViewModel as DataContext and differ
 * only in the isPaswordReset flag passed on. Mouse presses use the same keypad rules as the main
 * page, without a background case that closes it first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EVTELIN.UIs.ViewModel.Register;
using EVTELIN.UIs.CustomControls;
using System.Windows.Input;
using WpfKeyboard;

namespace EVTELIN.UIs.Pages
{
    /// <summary>
    /// RegisterPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RegisterPage : NonNavigationPage
    {
        public RegisterPage()
        {
            InitializeComponent();
            DataContext = new RegisterPage_ViewModel(ModalDialogParent);
        }


        /// <summary>
        /// Passes isPaswordReset to the view model, which decides how the page behaves with it.
        /// </summary>
        public RegisterPage(bool isPaswordReset)
        {
            InitializeComponent();
            DataContext = new RegisterPage_ViewModel(ModalDialogParent, isPaswordReset);
        }


        private void Page_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // When the source is not a FrameworkElement nothing happens, and the keypad keeps its
            // state.
            FrameworkElement element = e.Source as FrameworkElement;

            if (element != null)
            {
                // Presses on the keypad or status bar must not close the keypad they sit beside.
                if (element.GetType() == typeof(keyboard) || element.GetType() == typeof(Components.Top_Status_Bar)) return;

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
                        // Walks up from OriginalSource, so a press inside a text box's template
                        // still opens the keypad.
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
    }
}
