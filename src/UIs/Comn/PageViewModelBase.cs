/*
 * Base for page view models. It exposes lazily created close, keyboard and logout commands, and it
 * drives an in-page popup through the bindable PopupVisible and PopupContentView properties.
 * Subclasses must supply Close and may override LogOut, which does nothing here.
 */
using static EVTELIN.Src.Util;
using EVTELIN.UIs.CustomControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVTELIN.UIs.Comn {
	public abstract class PageViewModelBase : ViewModelBase {
		internal readonly UIElement _modalParent;
		private ICommand closeCommand;
		private ICommand keyBoardCommand;
		private ICommand logoutCommand;
		private bool _PopupVisible;
		private UserControl _PopupContentView;

		public PageViewModelBase(UIElement ModalParent) {
			_modalParent = ModalParent;
		}

		internal abstract void Close();

		public ICommand CloseCommand {
			get { return closeCommand ?? (closeCommand = new RelayCommand2(Close)); }
		}

		public ICommand KeyBoardCommand {
			get { return keyBoardCommand ?? (keyBoardCommand = new RelayCommand2(keyboard)); }
		}

		private void keyboard() {
			// The value lives in PosInfo.IsOskAvailable, not in this object; it is flipped first,
			// then the new state goes to the main window, which must be a PosMain.
			KeyPadVisible = !KeyPadVisible;
			((PosMain)Application.Current.MainWindow).KeyPadVisible(KeyPadVisible);
		}

		public bool KeyPadVisible {
			get { return PosInfo.IsOskAvailable; }
			set {
				PosInfo.IsOskAvailable = value;
				OnPropertyChanged("KeyPadVisible");
			}
		}

		public ICommand LogoutCommand {
			get { return logoutCommand ?? (logoutCommand = new RelayCommand2(LogOut)); }
		}

		internal virtual void LogOut() { }

		public bool PopupVisible {
			get { return _PopupVisible; }
			set {
				_PopupVisible = value;
				OnPropertyChanged("PopupVisible");
			}
		}

		public UserControl PopupContentView {
			get { return _PopupContentView; }
			set {
				_PopupContentView = value;
				OnPropertyChanged("PopupContentView");
			}
		}

		internal void showPopup(PopupControl control) {
			// The control gets its modal parent before it becomes the content, and the content is
			// set before the popup is shown.
			control.SetParent(_modalParent);
			PopupContentView = control;
			PopupVisible = true;
		}

		internal void closePopup() {
			// Only hides the popup; PopupContentView keeps the last control.
			PopupVisible = false;
		}
	}
}
