/*
 * Backs a popup that shows an authorisation number. When AbleUsePointCommand runs, it reports true
 * to the close handler given at construction.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System.Windows.Input;

namespace EVTELIN.UIs.ViewModel
{
	class Popup_AuthConfViewModel : ViewModelBase
	{
		private PopupCloseHandler PopupClose;

		private string _AuthNum;
		public string AuthNum
		{
			get => _AuthNum;
			set
			{
				_AuthNum = value;
				OnPropertyChanged("AuthNum");
			}
		}

		public Popup_AuthConfViewModel(string authNum, PopupCloseHandler popupClose)
		{
			AuthNum = authNum;
			PopupClose += popupClose;
		}

		private ICommand ableUsePointCommand;
		public ICommand AbleUsePointCommand
		{
			get { return ableUsePointCommand ?? (ableUsePointCommand = new RelayCommand2(usePoint)); }
		}

		public void usePoint()
		{
			PopupClose?.Invoke(true);
		}
	}
}
