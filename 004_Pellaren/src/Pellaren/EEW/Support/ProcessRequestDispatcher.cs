/*
 * Holds activation and availability flags with their errors and raises PropertyChanged on each
 * real change. Setting a flag to true clears its matching error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pellaren.EEW.Support {
	public class ProcessRequestDispatcher : INotifyPropertyChanged {
		bool _isActive;
		bool _isAvailable;
		Exception? _availabilityError;
		Exception? _activationError;

		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// Uses object.Equals, so an unchanged value raises no event and returns false.
		/// </summary>
		protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = "") {
			if (Equals(field, value)) return false;
			field = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			return true;
		}

		public bool IsActive {
			get { return _isActive; }
			set {
				// The error is cleared only on a false-to-true change, so setting true again keeps
				// a later error.
				if (SetField(ref _isActive, value) && value) {
					ActivationError = null;
				}
			}
		}

		public bool IsAvailable {
			get { return _isAvailable; }
			set {
				if (SetField(ref _isAvailable, value) && value) {
					AvailabilityError = null;
				}
			}
		}

		public Exception? AvailabilityError {
			get { return _availabilityError; }
			set { SetField(ref _availabilityError, value); }
		}

		public Exception? ActivationError {
			get { return _activationError; }
			set { SetField(ref _activationError, value); }
		}

		/// <summary>
		/// Returns the internal collection itself, so outside changes reach its observers.
		/// </summary>
		public ICollection<Exception> Errors {
			get { return errors; }
		}

		internal readonly ObservableCollection<Exception> errors = new ObservableCollection<Exception>();
	}
}
