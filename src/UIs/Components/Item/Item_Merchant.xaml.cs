using System.Windows;
using System.Windows.Controls;

namespace EVTELIN.UIs.Components.Item {
	/// <summary>
	/// Item_Merchant.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class Item_Merchant : UserControl {
		/// <summary>
		/// Whether this merchant is the selected one. The default is false because no default value
		/// is given for a bool.
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty =
			DependencyProperty.Register("IsSelected", typeof(bool), typeof(Item_Merchant),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Defaults to an empty string, so a merchant with no name shows blank text rather than
		/// null.
		/// </summary>
		public static readonly DependencyProperty MerchantNameProperty =
			DependencyProperty.Register("MerchantName", typeof(string), typeof(Item_Merchant),
				new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty MerchantAddrProperty =
			DependencyProperty.Register("MerchantAddr", typeof(string), typeof(Item_Merchant),
				new FrameworkPropertyMetadata(string.Empty));

		public Item_Merchant() {
			InitializeComponent();
		}

		public bool IsSelected {
			get { return (bool)GetValue(IsSelectedProperty); }
			set { SetValue(IsSelectedProperty, value); }
		}

		public string MerchantName {
			get { return (string)GetValue(MerchantNameProperty); }
			set { SetValue(MerchantNameProperty, value); }
		}

		public string MerchantAddr {
			get { return (string)GetValue(MerchantAddrProperty); }
			set { SetValue(MerchantAddrProperty, value); }
		}
	}
}
