using System.Windows;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.CustomControls;

namespace EVTELIN.UIs.Components.Popup
{
	/// <summary>
	/// Popup_RequireReopen.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class Popup_RequireReopen : PopupControl
	{
		/// <summary>
		/// Restart notice with no handlers or data context; its buttons come from the base
		/// PopupControl.
		/// </summary>
		public Popup_RequireReopen()
		{
			this.InitializeComponent();
		}
	}
}
