// Stand-in for Pellaren.Audio.Source.FunctionAudioSource of the maker's audio library: a source
// whose samples are a function of time and channel (the base of 004's FskSignalAudioSource).
using System;

namespace Pellaren.Audio.Source {
	public abstract class FunctionAudioSource(WaveFormat format) {
		private long _framePosition;

		public WaveFormat Format { get; } = format;

		/// <summary>
		/// The number of frames; without an override the source does not end.
		/// </summary>
		public virtual long FrameLength => long.MaxValue;

		/// <summary>
		/// The sample of a channel at a time in seconds from the start.
		/// </summary>
		protected abstract float Func(double time, int channel);

		/// <summary>
		/// Fills the buffer with whole frames from the current position on, channels interleaved,
		/// and returns the number of frames read (0 at the end).
		/// </summary>
		public int Read(Span<float> buffer) {
			int channels = Format.Channels;
			long frames = Math.Min(buffer.Length / channels, FrameLength - _framePosition);
			for (long f = 0; f < frames; f++) {
				double time = (double)(_framePosition + f) / Format.SampleRate;
				for (int c = 0; c < channels; c++)
					buffer[(int)f * channels + c] = Func(time, c);
			}
			_framePosition += frames;
			return (int)frames;
		}
	}
}
