/*
 * Supplies a message and an error code for an error popup and reports a close with true through
 * PopupCloseCommand. Only the three-argument constructor subscribes a close handler. With the
 * two-argument one, the command finds no subscriber and does nothing.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System.Windows.Input;

namespace EVTELIN.UIs.ViewModel
{
	public class Popup_ErrorViewModel : ViewModelBase
	{
		public event PopupCloseHandler PopupClose;

		public Popup_ErrorViewModel(string message, string errorCode)
		{
			MessageText = message;
			ErrorCode = errorCode;
		}

		public Popup_ErrorViewModel(string message, string errorCode, 
											PopupCloseHandler popupClose) 
		{
			MessageText = message;
			ErrorCode = errorCode;
			PopupClose += popupClose;
		}

		private string _message;
		public string MessageText
		{
			get => _message;
			set
			{
				_message = value;
				OnPropertyChanged("Message");
			}
		}

		private string _errorCode;
		public string ErrorCode
		{
			get => _errorCode;
			set
			{
				_errorCode = value;
				OnPropertyChanged("ErrorCode");
			}
		}

		private ICommand _PopupCloseCommand;
		public ICommand PopupCloseCommand
		{
			get { return _PopupCloseCommand ?? (_PopupCloseCommand = new RelayCommand2(closePopup)); }
		}

		private void closePopup()
		{
			PopupClose?.Invoke(true);
		}
	}
}
