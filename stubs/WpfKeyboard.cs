// Stand-in for WpfKeyboard (an on-screen keyboard control library; not served here).
// A plain working keyboard: IsShow shows or hides a grid of KeyButtons for digits, letters,
// back space and enter, and each key click is sent to the focused element through InputSimulator.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using WindowsInput;
using WindowsInput.Native;
using WpfKeyboard.Control;

namespace WpfKeyboard
{
    public class keyboard : UserControl
    {
        public static readonly DependencyProperty IsShowProperty =
            DependencyProperty.Register("IsShow", typeof(bool), typeof(keyboard),
            new FrameworkPropertyMetadata(false, OnIsShowChanged));

        private static readonly string[] Rows = { "1234567890", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM" };

        private readonly InputSimulator ips = new InputSimulator();
        private readonly StackPanel keys = new StackPanel();

        public keyboard()
        {
            VerticalAlignment = VerticalAlignment.Bottom;
            HorizontalAlignment = HorizontalAlignment.Center;
            keys.Background = SystemColors.ControlBrush;
            keys.Visibility = Visibility.Collapsed;

            for (int i = 0; i < Rows.Length; i++)
            {
                StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
                foreach (char c in Rows[i])
                {
                    VirtualKeyCode code = char.IsDigit(c)
                        ? (VirtualKeyCode)((ushort)VirtualKeyCode.VK_0 + (c - '0'))
                        : (VirtualKeyCode)((ushort)VirtualKeyCode.VK_A + (c - 'A'));
                    row.Children.Add(NewKey(c.ToString(), code));
                }
                if (i == 0)
                {
                    row.Children.Add(NewKey("Back", VirtualKeyCode.BACK));
                }
                else if (i == 2)
                {
                    row.Children.Add(NewKey("Enter", VirtualKeyCode.RETURN));
                }
                keys.Children.Add(row);
            }
            Content = keys;

            // One handler catches the Click bubbling up from every key.
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(KeyButton_Click));
        }

        public bool IsShow
        {
            get { return (bool)GetValue(IsShowProperty); }
            set { SetValue(IsShowProperty, value); }
        }

        private static void OnIsShowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((keyboard)d).keys.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        // Keys take no focus, so the typed key goes to the element that had it.
        private static KeyButton NewKey(string caption, VirtualKeyCode code)
        {
            return new KeyButton { Content = caption, KeyCode = code, Focusable = false, Width = 56, Height = 48 };
        }

        private void KeyButton_Click(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is KeyButton keyBtn)
            {
                ips.Keyboard.KeyPress(keyBtn.KeyCode);
            }
        }
    }
}

namespace WpfKeyboard.Control
{
    /// <summary>
    /// A button that carries the key it stands for. The container that catches its Click sends the
    /// key (the keyboard above, or the program's NumPad).
    /// </summary>
    public class KeyButton : Button
    {
        public static readonly DependencyProperty KeyCodeProperty =
            DependencyProperty.Register("KeyCode", typeof(VirtualKeyCode), typeof(KeyButton),
            new FrameworkPropertyMetadata(default(VirtualKeyCode)));

        public VirtualKeyCode KeyCode
        {
            get { return (VirtualKeyCode)GetValue(KeyCodeProperty); }
            set { SetValue(KeyCodeProperty, value); }
        }
    }
}

namespace WpfKeyboard.Helper
{
    public static class TreeHelper
    {
        /// <summary>
        /// Walks up the visual tree from child and returns the nearest parent of type T, or null.
        /// </summary>
        public static T TryFindParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
