using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN
{
    /// <summary>
    /// A small always-on-top button shown while the main window is hidden to the tray. A click on
    /// it brings the main window back.
    /// </summary>
    public class FloatingWindow : Window
    {
        private readonly PosMain _owner;

        public FloatingWindow(PosMain owner)
        {
            _owner = owner;
            Title = "EVTELIN";
            Width = 72;
            Height = 72;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = SystemParameters.WorkArea.Right - Width - 16;
            Top = SystemParameters.WorkArea.Bottom - Height - 16;
            Visibility = Visibility.Collapsed;

            Button open = new Button { Content = "EVTELIN" };
            open.Click += (s, e) => _owner.T_Menu_Open(this, e);
            Content = open;
            // The window can be moved by dragging its edge.
            MouseLeftButtonDown += (s, e) => { if (e.ButtonState == MouseButtonState.Pressed) DragMove(); };
        }
    }
}
