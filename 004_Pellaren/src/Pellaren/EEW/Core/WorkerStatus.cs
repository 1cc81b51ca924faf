/*
 * Publishes worker state for binding, and each setter notifies only on a real change. Switching
 * IsWorking to true clears FatalException, and switching IsConnected to true clears
 * NetworkException. Each clear raises its own notification. Exceptions exposes an observable
 * collection that code in this assembly fills directly.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pellaren.EEW.Core {
	public class WorkerStatus : INotifyPropertyChanged {
		public event PropertyChangedEventHandler? PropertyChanged;
		/// <summary>
		/// Static Equals accepts null on either side, so assigning null over null returns false and
		/// raises nothing.
		/// </summary>
		protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "") {
			if (Equals(field, value)) return false;
			field = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			return true;
		}

		private bool m_isWorking;
		public bool IsWorking {
			get => m_isWorking;
			set { if (SetProperty(ref m_isWorking, value) && value) FatalException = null; }
		}

		private bool m_isConnected;
		public bool IsConnected {
			get => m_isConnected;
			set { if (SetProperty(ref m_isConnected, value) && value) NetworkException = null; }
		}

		private Exception? m_networkException;
		public Exception? NetworkException {
			get => m_networkException;
			set => SetProperty(ref m_networkException, value);
		}

		private Exception? m_fatalException;
		public Exception? FatalException {
			get => m_fatalException;
			set => SetProperty(ref m_fatalException, value);
		}

		internal readonly ObservableCollection<Exception> m_exceptions = [];
		public ICollection<Exception> Exceptions => m_exceptions;
	}
}
