/*
 * Connects to a device in the default mono unsigned 8-bit format or the device's closest supported
 * format. It builds a sequencer source for output and starts a fresh session each time a stream is
 * set.
 */
using Pellaren.Audio;
using Pellaren.Audio.Source;
using Pellaren.Audio.Source.Resample;
using Pellaren.Common.Compat;
using Pellaren.EEW;
using Pellaren.EEW.TTS;
using System;
using Math = System.Math;

namespace Playback {
	/// <summary>
	/// Platform-agnostic audio context.
	/// </summary>
	public partial class SequencerContext : AutoReconnectContext {
		AudioUsage _usage;

		internal static readonly WaveFormat DefaultFormat = new WaveFormat {
			Channels = 1,
			SampleFormat = SampleFormat.U8,
			SampleRate = (uint)(ConstantHolder.Int1408 + ConstantHolder.Int1412),
		};

		SimpleSequencerSource _sequencer;
		SimpleSequencerSession _session;
		bool _deviceSupportsTargetFormat;

		public SimpleSequencerSource Sequencer {
			get => _sequencer;
			private set => _sequencer = value;
		}

		public SimpleSequencerSession Session {
			get => _session;
			private set => _session = value;
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (!disposing) return;
			Sequencer?.Dispose();
		}

		protected override AudioClient ConnectTo(IAudioDevice device) {
			ThrowHelper.ThrowIfNull(device, nameof(device));
			// IsFormatSupported reports whether the exact default format works and offers the
			// nearest format. Without one, the NotSupportedException makes AudioEngineHost drop
			// this engine and try the next.
			_deviceSupportsTargetFormat = device.IsFormatSupported(DefaultFormat, out WaveFormat? closestFormat, _usage, AudioShareMode.Shared);
			if (closestFormat is null)
				throw new NotSupportedException("No suitable format");
			return device.Connect(closestFormat.GetValueOrDefault(), 0, _usage, AudioShareMode.Shared);
		}

		protected override AudioStream CreateAudioStream() {
			Sequencer = new SimpleSequencerSource(
				DefaultFormat,
				ConstantHolder.Int864 ^ ConstantHolder.Int868
			);
			// The sequencer always runs at DefaultFormat. Only when the device accepted that
			// format exactly is it used directly; otherwise a resampler converts it to the
			// connected Format.
			if (_deviceSupportsTargetFormat) return Sequencer;
			return new ResampledAudioSource(Sequencer, Format, false);
		}

		protected override void OnSetStream() {
			base.OnSetStream();
			// A new session replaces the old one on every stream change, so sounds queued through
			// the host go to the current session.
			Session = Sequencer.NewSession();
			Sequencer.Playing = true;
		}
	}
}
