/*
 * Value converters for XAML bindings: one negates booleans in both directions, the other maps a
 * bool to one of two heights.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace EVTELIN.UIs.Comn {
	public class InverseBooleanConverter : IValueConverter {
		#region IValueConverter Members
		public object Convert(object value, Type targetType,
		  object parameter, CultureInfo culture) {
			if (value is bool) {
				return !(bool)value;
			}
			// Non-bool input, including null, yields false in either direction.
			return false;
		}

		public object ConvertBack(object value, Type targetType,
		  object parameter, CultureInfo culture) {
			if (value is bool) {
				return !(bool)value;
			}
			return false;
		}
		#endregion
	}

	[ValueConversion(typeof(object), typeof(bool))]
	public class BoolToHeightConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter,
			   CultureInfo culture) {
			if (value is bool) {
				// True gives 308, while false or any non-bool value gives 358, both as doubles.
				return ((bool)value) ? 308d : 358d;
			} else {
				return 358d;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			   CultureInfo culture) {
			return 358;
		}
	}
}
