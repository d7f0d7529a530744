/*
 * Backs a popup that collects a new phone number. On ChangeTelNoCommand it passes true and
 * TelNoToChange, unchecked and unchanged, to the close handler given at construction, which must
 * therefore be non-null.
 */
using EVTELIN.UIs.Comn;
using static EVTELIN.UIs.Comn.EventHandlers;
using System.Windows.Input;

namespace EVTELIN.UIs.ViewModel
{
	public class Popup_ChangeTelnoVIewModel : ViewModelBase
	{
		public event PopupCloseHandler2 PopupClose;
		public Popup_ChangeTelnoVIewModel(PopupCloseHandler2 popupClose)
		{
			PopupClose += popupClose;
		}

		private string _TelNoToChange;
		public string TelNoToChange
		{
			get => _TelNoToChange;
			set
			{
				_TelNoToChange = value;
				OnPropertyChanged("TelNoToChange");
			}
		}

		private ICommand _ChangeTelNoCommand;
		public ICommand ChangeTelNoCommand
		{
			get { return _ChangeTelNoCommand ?? (_ChangeTelNoCommand = new RelayCommand2(ChangeTelno)); }
		}

		private void ChangeTelno()
		{
			PopupClose.Invoke(true, TelNoToChange);
		}
	}
}
