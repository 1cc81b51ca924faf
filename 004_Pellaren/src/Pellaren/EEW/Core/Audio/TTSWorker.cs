using Pellaren.EEW.TTS;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Pellaren.EEW.Core.Audio {
	/// <summary>
	/// Speaks entries one at a time on its own thread, the lowest <see cref="TTSEntry.Priority"/>
	/// first and, among equals, in the order they came. Each entry's sound plays before its text.
	/// An entry more urgent than the one being spoken stops it; the stopped entry is not resumed.
	/// The platform supplies the speech engine through the abstract members.
	/// </summary>
	public abstract class TTSWorker : ITTSWorker, IDisposable {
		private readonly SoundPlayer? _soundPlayer;
		private readonly PriorityQueue<TTSEntry, (int Priority, long Order)> _queue = new();
		private readonly object _lock = new();
		private long _order;
		private bool _disposed;

		/// <param name="soundPlayer">Plays the entries' sounds; without one only the texts are spoken.</param>
		protected TTSWorker(SoundPlayer? soundPlayer) {
			_soundPlayer = soundPlayer;
			new Thread(Run) { IsBackground = true, Name = "TTSWorker" }.Start();
		}

		public virtual void PushEntry(TTSEntry entry) {
			lock (_lock) {
				_queue.Enqueue(entry, (entry.Priority, _order++));
				Monitor.PulseAll(_lock);
			}
		}

		protected abstract bool IsSpeaking();
		protected abstract void StopCurrent();
		/// <summary>
		/// Starts speaking the text; <see cref="IsSpeaking"/> tells when it has ended.
		/// </summary>
		protected abstract void BeginSpeak(CultureInfo culture, string content);

		private void Run() {
			while (true) {
				TTSEntry entry;
				lock (_lock) {
					while (_queue.Count == 0 && !_disposed) Monitor.Wait(_lock);
					if (_disposed) return;
					entry = _queue.Dequeue();
				}
				if (!string.IsNullOrEmpty(entry.Sound)) _soundPlayer?.Play(entry.Sound);
				BeginSpeak(entry.Culture, entry.Text);
				// Polls the engine under the lock, so that once disposed it is not asked again; a
				// new entry wakes the wait early to be compared with this one.
				lock (_lock) {
					while (!_disposed && IsSpeaking()) {
						if (_queue.TryPeek(out _, out var next) && next.Priority < entry.Priority) {
							StopCurrent();
							break;
						}
						Monitor.Wait(_lock, 50);
					}
				}
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Drops the queue and ends the thread; the speech in progress is no longer waited for.
		/// Calling it again does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			lock (_lock) {
				if (_disposed) return;
				_disposed = true;
				_queue.Clear();
				Monitor.PulseAll(_lock);
			}
			if (disposing) _soundPlayer?.Dispose();
		}
	}
}
