using System.Windows.Controls;

namespace EVTELIN.UIs.Components.Item {
	/// <summary>
	/// Item_RegistablePayTypeRadio.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class Item_RegistablePayTypeRadio : UserControl {
		/// <summary>
		/// Same as Item_RegistablePayType, but its XAML uses a radio-style choice.
		/// </summary>
		public Item_RegistablePayTypeRadio() {
			InitializeComponent();
		}
	}
}
