/*
 * Code-behind for a terms row control that exposes its checked state, title, type and essential
 * flag as dependency properties so that XAML can bind and style them.
 */
using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.Components.Item {
	/// <summary>
	/// Item_Term.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class Item_Term : UserControl {
		/// <summary>
		/// Registered on Item_Term; the CLR properties below only wrap GetValue and SetValue, so
		/// bindings and styles bypass them, and logic added to their setters would not run for
		/// bound updates.
		/// </summary>
		public static readonly DependencyProperty IsCheckedProperty =
			DependencyProperty.Register("IsChecked", typeof(bool), typeof(Item_Term),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Title and type default to an empty string rather than null.
		/// </summary>
		public static readonly DependencyProperty TermsTitleProperty =
			DependencyProperty.Register("TermsTitle", typeof(string), typeof(Item_Term),
				new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty TermsTypeProperty =
			DependencyProperty.Register("TermsType", typeof(string), typeof(Item_Term),
				new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty IsEssentialProperty =
			DependencyProperty.Register("IsEssential", typeof(bool), typeof(Item_Term),
				new FrameworkPropertyMetadata(null));

		public Item_Term() {
			InitializeComponent();
		}

		public bool IsChecked {
			get { return (bool)GetValue(IsCheckedProperty); }
			set { SetValue(IsCheckedProperty, value); }
		}

		public string TermsTitle {
			get { return (string)GetValue(TermsTitleProperty); }
			set { SetValue(TermsTitleProperty, value); }
		}

		public string TermsType {
			get { return (string)GetValue(TermsTypeProperty); }
			set { SetValue(TermsTypeProperty, value); }
		}

		public bool IsEssential {
			get { return (bool)GetValue(IsEssentialProperty); }
			set { SetValue(IsEssentialProperty, value); }
		}

		private void ImageButton_Click(object sender, RoutedEventArgs e) {
		}
	}
}
