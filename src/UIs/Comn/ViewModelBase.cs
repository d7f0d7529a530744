/*
 * Raises PropertyChanged for bindings; CallerMemberName fills in the calling property's name when
 * none is passed, and having no subscribers is fine.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EVTELIN.UIs.Comn {
	public class ViewModelBase : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged([CallerMemberName] string name = null) {
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
