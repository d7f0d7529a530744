/*
 * Lets the user move a window by pressing the left mouse button on any element that carries this
 * behavior.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using WpfKeyboard.Helper;
using Window = System.Windows.Window;

namespace EVTELIN.UIs.Comn {
    public class DragWindowBehavior : Behavior<FrameworkElement> {
        private Window _parentWindow;

        protected override void OnAttached() {
            // The window is looked up once, at attach time, so the element must already sit under
            // a Window then; otherwise the click handler is never added.
            _parentWindow = GetParentWindow(AssociatedObject);
            if (_parentWindow == null) {
                Console.WriteLine(" >>   PARENTWINDOW IS NULL   << ");
                return;
            }
            // The preview event fires before child controls handle the press.
            AssociatedObject.PreviewMouseLeftButtonDown += _associatedObject_MouseLeftButtonDown;
        }

        private static Window GetParentWindow(DependencyObject attachedElement) {
            return TreeHelper.TryFindParent<Window>(attachedElement);
        }

        private void _associatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            _parentWindow.DragMove();
        }

        protected override void OnDetaching() {
            AssociatedObject.PreviewMouseLeftButtonDown -= _associatedObject_MouseLeftButtonDown;
            _parentWindow = null;
        }
    }
}
