using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;


namespace EVTELIN.UIs.CustomControls
{
    public class NonNavigationPage : Page
    {
        /// <summary>
        /// The handler is attached on Loaded because NavigationService is null until the page sits
        /// in a frame. A later Loaded takes the earlier one off first, so it is attached once.
        /// </summary>
        public NonNavigationPage() => Loaded += (a, b) =>
        {
            NavigationService.Navigating -= NavigationService_Navigating;
            NavigationService.Navigating += new NavigatingCancelEventHandler(NavigationService_Navigating);
        };

        private void NavigationService_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Only back and forward moves are cancelled; new navigations and refreshes still go
            // through.
            if (e.NavigationMode == NavigationMode.Back || e.NavigationMode == NavigationMode.Forward)
            {
                e.Cancel = true; // Disable Navigation
            }
        }
    }
}
