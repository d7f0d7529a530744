/*
 * Sends an order's receipt to an e-mail address typed into a popup. PrintCommand first checks
 * EmailAddrText with Util.IsValidEmail and shows a validation message if the check fails.
 * Otherwise it encrypts the address with EncUtill's AES helper and sends it, with the order
 * sequence, to the receipt API. On success the close handler receives true and the index passed at
 * construction.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System.Windows.Input;
using EVTELIN.Src;
using EVTELIN.Globalization;
using EVTELIN.Src.ApiObjects.Req;
using EVTELIN.Src.ApiObjects.Res;
using EVTELIN.Src.Comn;
using EVTELIN.UIs.Components.Popup;



namespace EVTELIN.UIs.ViewModel
{
	public class Popup_MailAddressViewModel : ViewModelBase
	{

		public event PopupCloseHandler2 PopupClose;
		public event PopupOpenHandler PopupOpen;

		private string _orderSeq;

		/// <summary>
		/// Stays 0 with the first constructor, which also subscribes no close handler, so a
		/// successful send there raises nothing.
		/// </summary>
		int index;
		private bool _ismodnorder = true;
		public Popup_MailAddressViewModel(PopupOpenHandler popupOpen, string orderSeq, bool ismodnorder = true)
		{
			PopupOpen += popupOpen;
			_orderSeq = orderSeq;
			_ismodnorder = ismodnorder;
		}

		public Popup_MailAddressViewModel(PopupCloseHandler2 popupClose, PopupOpenHandler popupOpen, string orderSeq, int index, bool ismodnorder = true)
		{
			PopupClose += popupClose;
			PopupOpen += popupOpen;
			this.index = index;
			_orderSeq = orderSeq;
			_ismodnorder = ismodnorder;
		}

		private string _EmailAddrText;
		public string EmailAddrText
		{
			get => _EmailAddrText;
			set
			{
				_EmailAddrText = value;
				OnPropertyChanged("EmailAddrText");
			}
		}

		private ICommand _PrintCommand;
		public ICommand PrintCommand
		{
			get { return _PrintCommand ?? (_PrintCommand = new RelayCommand2(printReceipt)); }
		}

		private void printReceipt()
		{
			if (!Util.IsValidEmail(EmailAddrText))
			{
				System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Action(() =>
				{
					PopupOpen.Invoke(new Popup_CommonTitle(Message.MESSAGE_EMAILVALIDATIONERROR));
				}));

			}
			else
			{
				// Only the encrypted form of the address goes into the request; the order sequence
				// is sent as given.
				SendReceipt_Req req = new SendReceipt_Req() { email = EncUtill.getAESEncString(EmailAddrText), orderSeq = _orderSeq };


				APICaller.SendCallAsync<Common_Res>(APIName.API_SEND_RECEIPT, req, res =>
				{
					// A failed result raises nothing, so the popup stays open with the entered
					// address.
					if (APICaller.isSuccess(res.resultCode))
					{
						PopupClose?.Invoke(true, index);
					}
				});
			}
		}
	}
}
