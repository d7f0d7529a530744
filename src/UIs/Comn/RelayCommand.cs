/*
 * Two ICommand implementations that forward to delegates: RelayCommand2 wraps a parameterless
 * action and ignores the command parameter, while RelayCommand passes the parameter through to
 * both delegates.
 */
using System;
using System.Windows.Input;

namespace EVTELIN.UIs.Comn {
	public class RelayCommand2 : ICommand {
		#region Constructors

		public RelayCommand2(Action execute)
			: this(execute, null) {
		}

		public RelayCommand2(Action execute, Func<bool> canExecute) {
			// A null action is rejected at construction, so Execute never has to check it.
			if (execute == null) {
				throw new ArgumentNullException("execute", "Execute cannot be null.");
			}
			_Execute = execute;
			_CanExecute = canExecute;
		}

		#endregion // Constructors

		#region ICommand Members

		public event EventHandler CanExecuteChanged {
			// Subscriptions go to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute
			// on its own input and focus events instead of this class raising the event.
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public void Execute(object parameter) {
			_Execute();
		}

		public bool CanExecute(object parameter) {
			// Without a predicate the command is always enabled.
			if (_CanExecute == null) {
				return true;
			}

			return _CanExecute();
		}
		#endregion // ICommand Members

		#region Fields
		readonly Action _Execute;
		readonly Func<bool> _CanExecute;
		#endregion // Fields

	}
	public class RelayCommand : ICommand {
		#region Constructors

		public RelayCommand(Action<object> execute)
			: this(execute, null) {
		}

		public RelayCommand(Action<object> execute, Func<object, bool> canExecute) {
			if (execute == null) {
				throw new ArgumentNullException("execute", "Execute cannot be null.");
			}
			_Execute = execute;
			_CanExecute = canExecute;
		}

		#endregion // Constructors

		#region ICommand Members

		public event EventHandler CanExecuteChanged {
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public void Execute(object parameter) {
			_Execute(parameter);
		}

		public bool CanExecute(object parameter) {
			// A null predicate means every parameter, including null, is accepted.
			if (_CanExecute == null) {
				return true;
			}

			return _CanExecute(parameter);
		}
		#endregion // ICommand Members

		#region Fields
		readonly Action<object> _Execute;
		readonly Func<object, bool> _CanExecute;
		#endregion // Fields

	}
}
