using System.Windows.Controls;

namespace EVTELIN.UIs.Components.Item {
	/// <summary>
	/// Item_RegistablePayType.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class Item_RegistablePayType : UserControl {
		/// <summary>
		/// Has no properties of its own, so everything it shows comes from its XAML and the
		/// inherited DataContext.
		/// </summary>
		public Item_RegistablePayType() {
			InitializeComponent();
		}
	}
}
