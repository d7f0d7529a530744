/*
 * Classifies WPF key events and text for numeric-only input. IsNumericInput returns false for the
 * keys such a field accepts (digits, numpad digits, Backspace, Ctrl+V, Left, Right, Delete, Enter)
 * and true for all others. IsTextAllowed checks a whole string against a digits-only pattern.
 */
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace EVTELIN.Src.Comn {
    public class KeyboardUtil {

        private static readonly Regex _regex = new Regex("^[0-9]+$");

        public static bool IsNumericInput(KeyEventArgs e) {
            Key key = e.Key;
            // While an IME is composing, e.Key is ImeProcessed and the real key is in
            // ImeProcessedKey, so digits typed with the IME active are still recognized.
            if ("ImeProcessed".Equals(e.Key.ToString())) {
                key = e.ImeProcessedKey;
            }
            if ((Key.D0 <= key && key <= Key.D9)
                || (Key.NumPad0 <= key && key <= Key.NumPad9)
                || key == Key.Back
                || ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && key == Key.V)
                || key == Key.Left
                || key == Key.Right
                || key == Key.Delete
                || key == Key.Return
                ) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True if the text is digits only; "a1" and "" fail.
        /// </summary>
        public static bool IsTextAllowed(string text) {
            return _regex.IsMatch(text);
        }

        public static bool IsBackSpace(KeyEventArgs e) {
            Key key = e.Key;
            if ("ImeProcessed".Equals(e.Key.ToString())) {
                key = e.ImeProcessedKey;
            }
            if (Key.Back == key)
                return true;
            return false;
        }

    }
}
