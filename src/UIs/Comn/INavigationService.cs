/*
 * Navigation by page name or by Page instance; each overload returns a bool.
 */
using System.Windows.Controls;

namespace EVTELIN.UIs.Comn
{
    public interface INavigationService
    {
        bool Navigate(string page);
        bool Navigate(Page page);
    }
}
