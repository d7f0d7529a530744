using System.ComponentModel;

namespace EVTELIN.UIs.Comn {
	public class ViewModelBase : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged(string name) {
			// Nothing happens if there are no subscribers. Property names are passed as strings,
			// so they must match the property exactly.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
