/*
 * Supplies the text for a one-message popup, optionally with a start date and an end date, and
 * reports a close through PopupCloseCommand. Only the constructor that takes a handler subscribes
 * one. With the other two constructors, closePopup finds no subscriber and does nothing.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System.Windows.Input;

namespace EVTELIN.UIs.ViewModel
{
	public class Popup_CommonViewModel : ViewModelBase
	{
		public event PopupCloseHandler PopupClose;

		public Popup_CommonViewModel(string startdate, string enddate, string message)
		{
			StartDate = startdate;
			EndDate = enddate;
			MessageText = message;
		}

		public Popup_CommonViewModel(string message)
		{
			MessageText = message;
		}

		public Popup_CommonViewModel(string message, PopupCloseHandler popupClose)
		{
			MessageText = message;
			PopupClose += popupClose;
		}

		private string _startDate;
		public string StartDate
		{
			get => _startDate;
			set
			{
				_startDate = value;
				OnPropertyChanged("StartDate");
			}
		}


		private string _endDate;
		public string EndDate
		{
			get => _endDate;
			set
			{
				_endDate = value;
				OnPropertyChanged("EndDate");
			}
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

		private ICommand _PopupCloseCommand;
		public ICommand PopupCloseCommand
		{
			get { return _PopupCloseCommand ?? (_PopupCloseCommand = new RelayCommand2(closePopup)); }
		}

		/// <summary>
		/// Always passes true; no path in this class reports false.
		/// </summary>
		private void closePopup()
		{
			PopupClose?.Invoke(true);
		}
	}
}
