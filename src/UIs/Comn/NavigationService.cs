/*
 * Navigates a WPF Frame to a page given as an instance, a type or a type name. The type and name
 * overloads build the page with Activator.CreateInstance, so it needs a public parameterless
 * constructor, and they pass any parameter as the Frame's extra navigation data.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.Comn {
	public class NavigationService : INavigationService {
		public static readonly string MODE_RG_PWRESET = "pwreset";

		private readonly Frame frame;

		public NavigationService(Frame frame) {
			this.frame = frame;
		}

		public bool Navigate(Page page) {
			return frame.Navigate(page);
		}

		public bool Navigate<T>(object parameter = null) {
			return Navigate(typeof(T), parameter);
		}

		public bool Navigate(Type source, object parameter = null) {
			object instance = Activator.CreateInstance(source);
			return frame.Navigate(instance, parameter);
		}

		public bool Navigate(string page) {
			// "MainTabPage" reuses the cached tab page on the main window frame and resets it to
			// the first tab. The first call builds the page and caches it.
			if (page == "MainTabPage") {
				// Throws InvalidCastException unless the main window is a PosMain; this branch
				// navigates the main window's frame, not the one given to the constructor.
				PosMain main = (PosMain)Application.Current.MainWindow;
				main.MainTabPage = main.MainTabPage ?? new Pages.MainTabPage();
				if (main.MainTabPage != null) {
					main.MainTabPage.MainTabCtrl.SelectedIndex = 0;
					return main.MainWindowFrame.Navigate(main.MainTabPage);
				}
			}
			// Matches on the simple type name only; a name shared by two types makes
			// SingleOrDefault throw, and no match returns false.
			Type type = Assembly.GetExecutingAssembly().GetTypes().SingleOrDefault(t => t.Name.Equals(page));
			if (type == null) {
				return false;
			}
			object instance = Activator.CreateInstance(type);
			return frame.Navigate(instance);
		}

		public bool Navigate(string page, object parameter = null) {
			Type type = Assembly.GetExecutingAssembly().GetTypes().SingleOrDefault(t => t.Name.Equals(page));
			if (type == null) {
				return false;
			}
			object instance = Activator.CreateInstance(type);
			return frame.Navigate(instance, parameter);
		}
	}
}
