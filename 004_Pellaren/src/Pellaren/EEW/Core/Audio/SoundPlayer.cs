using Pellaren.Audio;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Pellaren.EEW.Core.Audio {
	/// <summary>
	/// Plays named sounds through the first output engine of a list that can be created. The
	/// platform supplies the sound files through <see cref="Open"/>.
	/// </summary>
	public abstract class SoundPlayer : IDisposable {
		private readonly IAudioDeviceManager _engine;
		private readonly AudioUsage _usage;
		private bool _disposed;

		/// <summary>
		/// Each engine type is created with its parameterless constructor, in order; a type that
		/// is not supported here is skipped.
		/// </summary>
		/// <exception cref="InvalidOperationException">No engine of the list could be created.</exception>
		protected SoundPlayer(IEnumerable<Type> engineTypes, AudioUsage usage) {
			foreach (var type in engineTypes) {
				try {
					_engine = (IAudioDeviceManager)Activator.CreateInstance(type)!;
					break;
				} catch (TargetInvocationException e) when (e.InnerException is NotSupportedException) {
				}
			}
			if (_engine is null) throw new InvalidOperationException("No engine");
			_usage = usage;
		}

		/// <summary>
		/// The encoded sound of the name, or null when there is none.
		/// </summary>
		protected abstract Stream? Open(string path);

		/// <summary>
		/// Plays the sound of the name and returns when it has ended; a name without a sound
		/// plays nothing.
		/// </summary>
		public void Play(string name) {
			using var stream = Open(name);
			if (stream is null) return;
			_engine.Play(stream, _usage);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing) {
			if (_disposed) return;
			_disposed = true;
			if (disposing) _engine.Dispose();
		}
	}
}
