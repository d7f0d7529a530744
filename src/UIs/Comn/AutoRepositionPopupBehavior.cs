/*
 * Keeps a Popup next to its target while the hosting window is dragged. Once the popup loads, the
 * behavior walks up from its PlacementTarget to the root element and, if that root is a Window,
 * hooks the window's message loop. Each move message then makes the popup recompute its placement,
 * and detaching removes the hook again.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace EVTELIN.UIs.Comn {
	public class AutoRepositionPopupBehavior : Behavior<Popup> {
		/// <summary>
		/// Win32 message sent repeatedly while the user drags a window.
		/// </summary>
		const int WM_MOVING = 534;
		HwndSource _source;

		DependencyObject GetTopmostParent(DependencyObject element) {
			var p = element;
			var res = element;
			// Follows visual parents for visuals and logical parents otherwise, keeping the last
			// non-null node; a null start yields null.
			for (; p != null; p = p is Visual || p is Visual3D ? VisualTreeHelper.GetParent(p) : LogicalTreeHelper.GetParent(p))
				res = p;
			return res;
		}

		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.Loaded += AssociatedObject_Loaded;
		}

		protected override void OnDetaching() {
			AssociatedObject.Loaded -= AssociatedObject_Loaded;
			_source?.RemoveHook(HwndMessageHook);
			base.OnDetaching();
		}

		private IntPtr HwndMessageHook(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool bHandled) {

			if (msg == WM_MOVING) {
				Update();
			}

			return IntPtr.Zero;
		}

		public void Update() {
			PlacementMode _oldMode = AssociatedObject.Placement;
			// Changing Placement and restoring it makes the Popup lay itself out again at the
			// target's current position.
			AssociatedObject.Placement = PlacementMode.Relative;
			AssociatedObject.Placement = _oldMode;
		}

		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e) {
			var window = GetTopmostParent(AssociatedObject.PlacementTarget) as Window;

			// Register at the window's message queue.
			if (window != null) {
				var helper = new WindowInteropHelper(window);
				var source = HwndSource.FromHwnd(helper.Handle);

				if (source != null) {
					// A later Loaded replaces the hook rather than adding another; detaching removes it.
					source.RemoveHook(HwndMessageHook);
					source.AddHook(HwndMessageHook);
					_source = source;
				}
			}
		}
	}
}
