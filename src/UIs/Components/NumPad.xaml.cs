/*
 * Turns clicks on KeyButton controls inside this pad into simulated keyboard input, so the element
 * that has keyboard focus receives the keystrokes. A single routed Click handler on the control
 * covers every button inside it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WpfKeyboard.Control;
using WindowsInput.Native;
using WindowsInput;

namespace EVTELIN.UIs.Components
{
    /// <summary>
    /// NumPad.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NumPad : UserControl
    {
        /// <summary>
        /// Guards the handler registration, because Loaded fires again each time the control is
        /// re-added to a visual tree, and a second handler would send every key twice.
        /// </summary>
        private bool called = false;
        private InputSimulator ips = new InputSimulator();

        public NumPad()
        {
            InitializeComponent();
            this.Loaded += NumPad_Loaded;
        }

        private void NumPad_Loaded(object sender, RoutedEventArgs e)
        {
            if (!called)
            {
                this.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(KeyButton_Operation));
                called = true;
            }
        }
        
        private void KeyButton_Operation(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is KeyButton)
            {
                KeyButton keyBtn = e.OriginalSource as KeyButton;
                // A key whose code is NUMPAD0 sends two presses, so one click types that key
                // twice. Every other key code sends a single press.
                if (keyBtn.KeyCode == VirtualKeyCode.NUMPAD0)
                {
                    ips.Keyboard.KeyPress(keyBtn.KeyCode);
                    ips.Keyboard.KeyPress(keyBtn.KeyCode);
                }
                else
                {
                    ips.Keyboard.KeyPress(keyBtn.KeyCode);
                }
                
            }
        }

    }
    
}
