/*
 * Update-required popup with no view model, whose button click handler calls Src.Util.doUpdate
 * directly.
 */
using EVTELIN.Src.Comn;
using System.Windows;
using System.Windows.Controls;
using static EVTELIN.UIs.strings.PopupString;

namespace EVTELIN.UIs.Components.Popup
{
	/// <summary>
	/// Popup_NeedUpdate.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class Popup_NeedUpdate : EVTELIN.UIs.CustomControls.PopupControl
    {
		public Popup_NeedUpdate()
		{
			this.InitializeComponent();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// This runs on every click, so repeated clicks call doUpdate again.
			Src.Util.doUpdate();
		}
	}
}
