/*
 * Plays Ogg Vorbis audio through an NVorbis reader as a read-only, seekable audio stream. A stream
 * made straight from a source stream owns its reader and disposes it with itself. The builder
 * opens one reader to report the channel count and sample rate as 32-bit float output. Every
 * stream it builds shares that reader, so disposing the builder disposes the reader those streams
 * read from.
 */
namespace Playback;

using System;
using System.IO;
using Pellaren.Audio;
using global::NVorbis;

sealed partial class VorbisAudioStream : AudioStream
{
	VorbisReader _reader;
	/// <summary>
	/// When true, the reader belongs to a builder and may serve other streams, so Dispose leaves it
	/// open.
	/// </summary>
	bool _readerShared;
	readonly SampleWriter _writer;
	float[] _buffer;

	/// <summary>
	/// The reader closes the given stream when it is disposed, and false marks that reader as owned
	/// by this instance.
	/// </summary>
	public VorbisAudioStream(Stream stream, WaveFormat format) : this(new VorbisReader(stream, true), format, false) { }
	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		if (disposing)
		{
			if (!_readerShared) _reader.Dispose();
		}
	}

	public override bool CanRead => true;
	public override bool CanSeek => true;
	public override bool CanWrite => false;
	public override long SampleCount => _reader.TotalSamples;
	public override double DurationSeconds => _reader.TotalTime.TotalSeconds;

	public override void Flush()
	{
	}

	protected override long SeekFrameInternal(long offset, SeekOrigin origin)
	{
		// The frame offset is passed unscaled, as the reader counts position in per-channel
		// frames.
		_reader.SeekTo(offset, origin);
		// Returns the reader's resulting position rather than echoing the requested offset.
		return _reader.SamplePosition;
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}
}

sealed class VorbisAudioStreamBuilder(Stream stream) : AudioStreamBuilder<VorbisAudioStream>, IDisposable
{
	/// <summary>
	/// The reader is opened once, at construction, and disposing it also closes the source stream.
	/// </summary>
	readonly VorbisReader _reader = new(stream, true);

	public override WaveFormat OutputFormat => new()
	{
		Channels = (ushort)_reader.Channels,
		SampleFormat = SampleFormat.Float32,
		SampleRate = (uint)_reader.SampleRate,
	};

	/// <summary>
	/// Passing true makes built streams leave the reader open, so only the builder's Dispose
	/// releases it.
	/// </summary>
	public override VorbisAudioStream Build(WaveFormat format) => new(_reader, format, true);
	public void Dispose() => _reader.Dispose();
}
