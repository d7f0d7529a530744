/*
 * Registers a customer from the name and phone number bound to custName and custTelNo.
 * RegistCommand first requires both to be non-empty and shows a notice popup otherwise. It then
 * encrypts both through EncUtill's AES helper and sends them with appUserSeq to the registration
 * API. On success the close handler receives true and the new customer's sequence. CancelCommand
 * sends false and an empty string.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System.Windows.Input;
using System.Windows.Controls;
using EVTELIN.Globalization;
using EVTELIN.Src.Items;
using EVTELIN.UIs.Components.Popup;
using EVTELIN.Src.Comn;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src;

namespace EVTELIN.UIs.ViewModel
{
	public class Popup_CustRegistViewModel : ViewModelBase
	{
		#region Variable
		public event PopupOpenHandler PopupOpen;
		public event PopupCloseHandler2 PopupClose;

		public string custName { get; set; }
		public string custTelNo { get; set; }
		#endregion

		/// <summary>
		/// Stays empty when the two-argument constructor is used, and that empty value is then sent
		/// in the registration request.
		/// </summary>
		string appUserSeq = "";

		#region ConstructorOverloading

		public Popup_CustRegistViewModel(PopupOpenHandler popupOpen, PopupCloseHandler2 popupClose, string appUserSeq)
		{
			PopupOpen += popupOpen;
			PopupClose += popupClose;
			this.appUserSeq = appUserSeq;
		}

		public Popup_CustRegistViewModel(PopupCloseHandler2 popupClose, PopupOpenHandler popupOpen)
		{
			PopupOpen += popupOpen;
			PopupClose += popupClose;
		}
		#endregion

		#region Command
		private ICommand registCommand;
		public ICommand RegistCommand
		{
			get { return registCommand ?? (registCommand = new RelayCommand2(custRegist)); }
		}
		#endregion

		#region Method

		private void custRegist()
		{
			Util.consoleLog("Enter custRegist");
			if (string.IsNullOrEmpty(custName) || string.IsNullOrEmpty(custTelNo))
			{
				PopupOpen.Invoke(new Popup_CommonTitle(Message.MESSAGE_NEEDCUSTINFO));
			}
			else
			{

				RegCust_Req req = new RegCust_Req() { custName = EncUtill.getAESEncString(custName), custTelNo = EncUtill.getAESEncString(custTelNo), appUserSeq = appUserSeq };

				APICaller.SendCallAsync<RegCust_Res>(APIName.API_REG_CUST, req, res =>
				{
					// A failed result code raises nothing, so the popup stays open with the
					// entered values.
					if (APICaller.isSuccess(res.resultCode))
					{
						PopupClose?.Invoke(true, res.custSeq);
					}
				});
			}
		}
		#endregion

		#region CancelButtonCommand
		private ICommand _CancelCommand;
		public ICommand CancelCommand
		{
			get { return _CancelCommand ?? (_CancelCommand = new RelayCommand2(cancel)); }
		}

		private void cancel()
		{
			PopupClose?.Invoke(false, "");
		}
		#endregion
	}
}
