/*
 * Chooses a working audio engine, keeps one sequencer context on it, caches named sound files in
 * memory, and plays them as short sequenced sounds or as blocking alert and speech clips. The
 * constructor tries engine types until a SequencerContext initialises. QueueSound starts the
 * context and resets the idle countdown. UpdatePlayback is then polled repeatedly: it decrements
 * that countdown and pauses the context once the countdown is spent and no voices remain. The
 * three dictionaries share sound names as keys and are all released in Dispose.
 */
using Pellaren.Audio;
using Pellaren.Audio.Source;
using Pellaren.Audio.Source.Resample;
using Pellaren.Common.Compat;
using Pellaren.EEW;
using Pellaren.EEW.TTS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Math = System.Math;

namespace Playback {
	/// <summary>
	/// Platform-agnostic audio engine controller.
	/// </summary>
	public abstract class AudioEngineHost : IDisposable {
		readonly IAudioDeviceManager manager;
		readonly SequencerContext context;
		int countdown;
		readonly Dictionary<string, AudioStream> cache = new Dictionary<string, AudioStream>();
		readonly Dictionary<string, MemoryStream> streams = new Dictionary<string, MemoryStream>();
		readonly Dictionary<string, List<CachedAudioSource>> cachedSources = new Dictionary<string, List<CachedAudioSource>>();
		static readonly byte[] alertBits;

		protected abstract Stream OpenStream(string name);

		/// <summary>
		/// Engines are tried in the order the builder yields them. An engine that throws
		/// NotSupportedException or TypeLoadException during setup is disposed and removed, and the
		/// loop retries with the rest. Any other exception propagates. When no engine is left,
		/// Create gives null and construction fails.
		/// </summary>
		protected AudioEngineHost(IEnumerable<Type> engineTypes, AudioUsage usage = AudioUsage.NotificationRingtone) {
			ThrowHelper.ThrowIfNull(engineTypes, nameof(engineTypes));
			EngineBuilder engineBuilder = new EngineBuilder();
			foreach (Type type in engineTypes) {
				engineBuilder.Engines.Add(type);
			}
			while (true) {
				manager = engineBuilder.Create();
				if (manager is null)
					throw new InvalidOperationException("No engine");
				try {
					context = new SequencerContext(manager, usage);
					context.Init();
					break;
				} catch (NotSupportedException) {
					engineBuilder.Engines.Remove(manager.GetType());
				} catch (TypeLoadException) {
					engineBuilder.Engines.Remove(manager.GetType());
				}
				context?.Dispose();
				manager.Dispose();
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// The context is released before the manager it was built on, then every cached stream,
		/// backing buffer and playback source.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (!disposing) return;
			context.Dispose();
			manager?.Dispose();
			foreach (KeyValuePair<string, AudioStream> pair in cache) {
				pair.Value.Dispose();
			}
			foreach (KeyValuePair<string, MemoryStream> pair in streams) {
				pair.Value.Dispose();
			}
			foreach (KeyValuePair<string, List<CachedAudioSource>> list in cachedSources) {
				foreach (CachedAudioSource src in list.Value) {
					src.Dispose();
				}
			}
		}

		/// <summary>
		/// If OpenStream gives null, nothing is cached and the sound is not played, so a later call
		/// tries to open it again.
		/// </summary>
		public void QueueSound(string name) {
			CachedAudioSource result = null;
			context.Start();
			countdown = ConstantHolder.Int872;
			if (!cache.TryGetValue(name, out AudioStream stream)) {
				using Stream s = OpenStream(name);
				if (s == null) return;
				MemoryStream ms = new MemoryStream();
				// The MemoryStream is kept under the same name so the MemoryAudioStream that reads
				// it has live bytes until Dispose.
				streams.Add(name, ms);
				s.CopyTo(ms);
				cache.Add(name, stream = new MemoryAudioStream(ms, SequencerContext.DefaultFormat));
			}
			if (!cachedSources.TryGetValue(name, out List<CachedAudioSource> sources)) {
				cachedSources.Add(name, sources = new List<CachedAudioSource>());
				sources.Add(result = new CachedAudioSource(stream, stream.FrameLength));
			}
			else {
				// A source whose position has reached its length has finished, so it is rewound
				// and reused. If every source is still playing, the first one is cloned, which
				// lets the same sound overlap itself.
				foreach (CachedAudioSource src in sources) {
					if (src.FramePosition >= src.FrameLength) {
						src.Rewind();
						result = src;
						break;
					}
				}
			}
			if (result is null) {
				sources.Add(result = sources[0].Clone());
			}
			// When the context has no session yet, the source is prepared but not sequenced.
			context.Session?.Sequence(1f / 90f, result);
		}

		/// <summary>
		/// Builds a tone source in the context's output format from three stored parameters and
		/// fills it with the alert bit pattern repeated a fixed number of times.
		/// </summary>
		SymbolToneAudioSource CreateAlertTone() {
			SymbolToneAudioSource source = new SymbolToneAudioSource(
				context.Format,
				ArithmeticHelpers.__n50fded39b0bea17991084f06<ArithmeticHelpers.__n6e1db1a11edcad43cdf0d2b4>.__n603022672b4585d718968a97(Payloads.Payload3, 648, 83, 672624552),
				ArithmeticHelpers.__n50fded39b0bea17991084f06<ArithmeticHelpers.__n6e1db1a11edcad43cdf0d2b4>.__n603022672b4585d718968a97(Payloads.Payload3, 656, 160, -1880658008),
				ArithmeticHelpers.__n50fded39b0bea17991084f06<ArithmeticHelpers.__n6e1db1a11edcad43cdf0d2b4>.__n603022672b4585d718968a97(Payloads.Payload3, 664, 176, 1364258728)
			);
			for (int n = 0; n < -267985587 * ConstantHolder.Int816; n++) {
				source.WriteBits(alertBits);
			}
			return source;
		}

		/// <summary>
		/// Blocks the calling thread for the clip's length plus a margin. It swaps the clip in as
		/// the context stream, then restores the main stream before the clip is disposed. A null
		/// entry or an unknown Sound name plays nothing.
		/// </summary>
		public void PlayTts(TTSEntry entry) {
			if (entry == null) return;
			SymbolToneAudioSource stream;
			switch (entry.Sound) {
				case "eew_issue":
					stream = CreateAlertTone();
					break;
				case "eew_test":
					stream = new SpeechAudioStream(
						context.Format,
						false,
						ChunkTable.Chunk01,
						TimeZoneInfo.ConvertTimeFromUtc(
							entry.IssueTime,
							SharedTimeZones.GetTimeZone(
								ArithmeticHelpers.__n50fded39b0bea17991084f06<ArithmeticHelpers.__n6e1db1a11edcad43cdf0d2b4>.__ncd58b6e57585bc770ad102ec(Payloads.Payload3, 717, 19, 245, 1883514354),
								TimeSpan.FromHours(ArithmeticHelpers.__n50fded39b0bea17991084f06<ArithmeticHelpers.__n6e1db1a11edcad43cdf0d2b4>.__n603022672b4585d718968a97(Payloads.Payload3, 736, 99, -2114621528))
							)
						),
						-267985587 * ConstantHolder.Int816
					);
					break;
				default:
					stream = null;
					break;
			}
			if (stream is null) return;
			using (stream) {
				context.Stream = stream;
				context.Start();
				Thread.Sleep(TimeSpan.FromSeconds(stream.TimeLength + ArithmeticHelpers.__n50fded39b0bea17991084f06<ArithmeticHelpers.__n6e1db1a11edcad43cdf0d2b4>.__n603022672b4585d718968a97(Payloads.Payload3, 744, 201, -386437208)));
				context.Stream = context.MainStream;
			}
		}

		/// <summary>
		/// Returns true while output should continue. With a null Sequencer, the lifted comparison
		/// null != 0 is true, so it keeps reporting true.
		/// </summary>
		public bool UpdatePlayback() {
			if (context.Status != AudioClientStatus.Playing) return false;
			if (--countdown >= 0) return true;
			if (context.Sequencer?.Polyphony != 0) return true;
			context.Pause();
			return false;
		}
	}
}
