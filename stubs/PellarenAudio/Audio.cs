// Stand-in for the root namespace of the maker's audio library Pellaren.Audio: the wave format
// (as 004's FskSignalAudioSource reads it), the audio usage the app's settings choose for sounds,
// and the interface the output engines share (what Core.Audio.SoundPlayer calls).
using System;
using System.IO;

namespace Pellaren.Audio {
	/// <summary>
	/// The layout of samples.
	/// </summary>
	public enum SampleFormat {
		Float32,
	}

	/// <summary>
	/// Channels, sample layout and frames per second of a stream.
	/// </summary>
	public struct WaveFormat {
		public ushort Channels { get; set; }
		public SampleFormat SampleFormat { get; set; }
		public uint SampleRate { get; set; }
	}

	/// <summary>
	/// The output stream a sound goes to (the setting "voice_stream_sound").
	/// </summary>
	public enum AudioUsage {
		Notification,
		Media,
		NotificationEvent,
	}

	/// <summary>
	/// An output engine. Core.Audio.SoundPlayer creates the first engine of its list whose
	/// parameterless constructor succeeds; one that throws NotSupportedException is skipped.
	/// </summary>
	public interface IAudioDeviceManager : IDisposable {
		/// <summary>
		/// Plays an encoded clip on the stream of the given usage and returns when it has ended.
		/// </summary>
		void Play(Stream clip, AudioUsage usage);
	}
}
