/*
 * Generates a frequency-shift-keyed tone, one baud period per queued symbol: 1 plays f1, 2 is
 * silence, and any other value plays f0. Add records the running phase at each symbol's start so
 * that Func can sample any time t and still get a continuous wave.
 */
using Pellaren.Audio;
using Pellaren.Audio.Source;
using Pellaren.Common.Compat;
using System;
using System.Collections.Generic;

namespace Pellaren.EEW.Core.Audio;

public class FskSignalAudioSource(WaveFormat format, double baudRate, double f0, double f1) : FunctionAudioSource(format)
{
	private readonly double baudRate = baudRate, f0 = f0, f1 = f1;
	private readonly List<byte> _signal = [];
	private readonly List<double> _signalPhase = [];
	private double _phase;
	public override long FrameLength => (long)(Format.SampleRate * _signal.Count / baudRate);
	public void Add(byte b)
	{
		_signal.Add(b);
		_signalPhase.Add(_phase);
		if (b == 2) return;
		// Advance by one symbol's phase, f·2π/baud, so the next symbol starts where this one
		// ended.
		_phase += (b == 1 ? f1 : f0) * 2 * Math.PI / baudRate;
	}
	public void Add(IEnumerable<byte> seq)
	{
		ThrowHelper.ThrowIfNull(seq);
		foreach (var b in seq)
			Add(b);
	}
	protected sealed override float Func(double t, int c)
	{
		// Symbol index from time. For example, at 100 baud, t=0.034 is symbol 3, which started at
		// 0.03.
		var i = (int)(t * baudRate);
		if (i >= _signal.Count) return 0;
		var s = _signal[i];
		if (s == 2) return 0;
		return (float)Math.Sin((s == 1 ? f1 : f0) * 2 * Math.PI * (t - i / baudRate) + _signalPhase[i]);
	}
}
