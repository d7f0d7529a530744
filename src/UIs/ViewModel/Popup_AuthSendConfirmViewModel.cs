/*
 * Backs a confirmation popup that displays the customer's phone number and lets the user choose
 * between sending authentication or going without it. Each choice closes the popup through the
 * close handler: SendAuthCommand passes true and UseNoAuthCommand passes false. PopupOpen is
 * subscribed in the constructor but is not raised anywhere in this class.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using EVTELIN.UIs.Components.Popup;
using System.Windows.Input;


namespace EVTELIN.UIs.ViewModel
{
	class Popup_AuthSendConfirmViewModel : ViewModelBase
	{
		public event PopupOpenHandler PopupOpen;
		public event PopupCloseHandler PopupClose;

		private ICommand _SendAuthCommand;
		private ICommand _UseNoAuthCommand;

		public Popup_AuthSendConfirmViewModel(
			PopupOpenHandler popupOpen,
			PopupCloseHandler popupClose,
			string custTelNo)
		{
			CustTelNo = custTelNo;
			PopupOpen += popupOpen;
			PopupClose += popupClose;
		}

		public ICommand SendAuthCommand
		{
			get { return _SendAuthCommand ?? (_SendAuthCommand = new RelayCommand2(sendAuth)); }
		}

		private void sendAuth()
		{
			PopupClose?.Invoke(true);
		}

		public ICommand UseNoAuthCommand
		{
			get { return _UseNoAuthCommand ?? (_UseNoAuthCommand = new RelayCommand2(useNoAuth)); }
		}

		private void useNoAuth()
		{
			PopupClose?.Invoke(false);
		}

		private string _CustTelNo;
		public string CustTelNo
		{
			get => _CustTelNo;
			set
			{
				_CustTelNo = value;
				OnPropertyChanged("CustTelNo");
			}
		}
	}
}
