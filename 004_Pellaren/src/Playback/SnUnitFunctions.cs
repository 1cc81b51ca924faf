/*
 * Two function-driven audio sources are built here, each returning one sample per call from a time
 * in seconds and a channel, with the channel ignored. EnvelopeAudioSource keeps five integrators
 * whose running totals grow between calls. Up to a first time limit it sums tones driven by those
 * totals; up to a second limit it plays a gated pair of fixed tones; after that it returns a
 * constant. SymbolToneAudioSource plays appended symbols back one per 1/symbolRate seconds, so
 * symbols must be added before playback reaches them.
 */
using System;
using System.Collections.Generic;
using Pellaren.Audio;
using Pellaren.Audio.Source;
using ConstantReader = ArithmeticHelpers.ConstantReader<ArithmeticHelpers.DataKey>;

namespace Playback;

public sealed class EnvelopeAudioSource(
	WaveFormat format
) : FunctionAudioSource(format) {
	/// <summary>
	/// Each integrator owns its own envelope and running total, so this array carries state from
	/// one sample to the next.
	/// </summary>
	private readonly Integrator[] _integrators = [
		CreateIntegrator(ConstantReader.ReadDouble(Payloads.Payload3, 48, 218, -1266774104), ConstantReader.ReadDouble(Payloads.Payload3, 56, 95, -20686936), ConstantReader.ReadDouble(Payloads.Payload3, 64, 250, 809771944)),
		CreateIntegrator(ConstantReader.ReadDouble(Payloads.Payload3, 72, 33, -979161176), ConstantReader.ReadDouble(Payloads.Payload3, 80, 162, -198240600), ConstantReader.ReadDouble(Payloads.Payload3, 88, 197, 2044622760)),
		CreateIntegrator(ConstantReader.ReadDouble(Payloads.Payload3, 96, 152, 1556230056), ConstantReader.ReadDouble(Payloads.Payload3, 104, 70, 712435112), ConstantReader.ReadDouble(Payloads.Payload3, 112, 15, 159721896)),
		CreateIntegrator(ConstantReader.ReadDouble(Payloads.Payload3, 120, 71, 1894510504), ConstantReader.ReadDouble(Payloads.Payload3, 128, 243, 874471336), ConstantReader.ReadDouble(Payloads.Payload3, 136, 215, -548498520)),
		CreateIntegrator(ConstantReader.ReadDouble(Payloads.Payload3, 144, 77, -2053443672), ConstantReader.ReadDouble(Payloads.Payload3, 152, 186, -1532186712), ConstantReader.ReadDouble(Payloads.Payload3, 160, 44, 734955432))
	];
	private static Integrator CreateIntegrator(double startTime, double endTime, double startLevel) {
		var segment = new EnvelopeSegment {
			StartTime = startTime,
			EndTime = endTime,
			StartLevel = startLevel,
			Curve = (endTime + startLevel) * ConstantReader.ReadDouble(Payloads.Payload3, 168, 194, 1003602753) / ConstantReader.ReadDouble(Payloads.Payload3, 176, 92, -70750296)
		};
		return new(segment.Evaluate);
	}
	protected override float Func(double time, int channel) {
		// In this first window the integrated envelopes drive the tones: the running total sets
		// each sine's argument, so the envelope acts as a rate.
		if (time < ConstantReader.ReadDouble(Payloads.Payload3, 184, 63, -748195928)) {
			float result = ConstantReader.Resolve(Payloads.Payload3, 192, 127, 325545896);
			foreach (var integrator in _integrators) {
				result += Tone(integrator.Integrate(time));
			}
			return result;
		}
		// The remainder gate switches the two-tone pair on only for part of each period and
		// returns the constant in between.
		if (time < ConstantReader.ReadDouble(Payloads.Payload3, 200, 202, -1379700824)
			&& ArithmeticHelpers.Operators.Remainder(time, ConstantReader.ReadDouble(Payloads.Payload3, 208, 15, 1140750775)) > ConstantReader.ReadDouble(Payloads.Payload3, 216, 193, -332498505)) {
			return Tone(time * ConstantReader.ReadDouble(Payloads.Payload3, 224, 93, 886452136)) + Tone(time * ConstantReader.ReadDouble(Payloads.Payload3, 232, 218, -164733016));
		}
		return ConstantReader.Resolve(Payloads.Payload3, 240, 127, 325545896);
	}
	private static float Tone(double x) => ConstantReader.Resolve(Payloads.Payload3, 244, 160, 1833061917) * MathF.Sin((float)(ConstantReader.ReadDouble(Payloads.Payload3, 248, 93, 875592087) * x));

	private sealed class Integrator(Func<double, double> function) {
		private readonly Func<double, double> _function = function;
		private double _lastTime;
		private double _value;
		/// <summary>
		/// This is a left-rectangle sum that samples the function at the previous time, so calls
		/// must come with rising times. A second channel at the same time adds zero. Example: with
		/// a constant function of 2, calls at 0.5 and then 1.0 return 1 and then 2.
		/// </summary>
		public double Integrate(double time) {
			_value += (time - _lastTime) * _function(_lastTime);
			_lastTime = time;
			return _value;
		}
	}
	private sealed class EnvelopeSegment {
		public double StartTime;
		public double EndTime;
		public double StartLevel;
		public double Curve;
		/// <summary>
		/// The envelope has three time bands: a quadratic blend between StartTime and EndTime, a
		/// linear ramp from EndTime toward StartLevel, and a cubic term on top of a continued ramp.
		/// </summary>
		internal double Evaluate(double time) {
			if (time < ConstantReader.ReadDouble(Payloads.Payload3, 256, 96, 760726337)) {
				return StartTime + (EndTime - StartTime) * ArithmeticHelpers.Operators.Divide(time * (time - ConstantReader.ReadDouble(Payloads.Payload3, 272, 208, 398967617)), ConstantReader.ReadDouble(Payloads.Payload3, 280, 182, -1753829349));
			}
			if (time < ConstantReader.ReadDouble(Payloads.Payload3, 264, 62, 74938807)) {
				time -= ConstantReader.ReadDouble(Payloads.Payload3, 288, 33, 1491038120);
				return EndTime - (EndTime - StartLevel) * time / ConstantReader.ReadDouble(Payloads.Payload3, 296, 92, -70750296);
			}
			time -= ConstantReader.ReadDouble(Payloads.Payload3, 304, 62, 74938807);
			var progress = time / ConstantReader.ReadDouble(Payloads.Payload3, 312, 194, 1003602753);
			return StartLevel + (StartLevel + StartTime + Curve) * (progress * progress * (progress + ConstantReader.ReadDouble(Payloads.Payload3, 320, 63, -748195928))) - (EndTime - StartLevel) * time / ConstantReader.ReadDouble(Payloads.Payload3, 328, 92, -70750296);
		}
	}
}

public class SymbolToneAudioSource(
	WaveFormat format,
	double symbolRate,
	double frequency0,
	double frequency1
) : FunctionAudioSource(format) {
	private readonly double _symbolRate = symbolRate;
	private readonly double _frequency0 = frequency0;
	private readonly double _frequency1 = frequency1;
	private readonly List<byte> _symbols = [];
	private readonly List<double> _phases = [];

	private double _phase = 0;

	/// <summary>
	/// This converts the symbol count to samples and truncates. Example: 48000 Hz with 100 symbols
	/// at 1200 per second gives 4000.
	/// </summary>
	public override long Length => (long)((long)Format.SampleRate * _symbols.Count / _symbolRate);

	public void AddBit(byte bit) {
		_symbols.Add(bit);
		// The phase is stored before it advances, so each entry holds the phase at its symbol's
		// start.
		_phases.Add(_phase);
		// Symbol 2 leaves the phase unchanged, so the next tone resumes where the last one
		// stopped.
		if (bit == 2) {
			return;
		}
		// Any value other than 1 or 2 uses _frequency0.
		_phase += (bit == 1 ? _frequency1 : _frequency0) * ConstantReader.ReadDouble(Payloads.Payload3, 336, 63, -748195928) * ConstantReader.ReadDouble(Payloads.Payload3, 344, 239, -1052739177) / _symbolRate;
	}
	public void WriteBits(IEnumerable<byte> bits) {
		// The null check runs before enumeration; the bits are then appended in order.
		Pellaren.Common.Compat.ThrowHelper.ThrowIfNull(bits, ConstantReader.ReadString(Payloads.Payload3, 352, 3, 107, 1863807175));
		foreach (var bit in bits) {
			AddBit(bit);
		}
	}

	protected sealed override float Func(double time, int channel) {
		// Truncation picks the symbol whose slot contains this time.
		var index = (int)(time * _symbolRate);
		if (index >= _symbols.Count) {
			return ConstantReader.Resolve(Payloads.Payload3, 356, 127, 325545896);
		}
		var symbol = _symbols[index];
		if (symbol == 2) {
			return ConstantReader.Resolve(Payloads.Payload3, 360, 127, 325545896);
		}
		var frequency = symbol == 1 ? _frequency1 : _frequency0;
		// Time is measured from the slot's start, and the stored start phase is added to it.
		return (float)Math.Sin(frequency * ConstantReader.ReadDouble(Payloads.Payload3, 368, 63, -748195928) * ConstantReader.ReadDouble(Payloads.Payload3, 376, 239, -1052739177) * (time - index / _symbolRate) + _phases[index]);
	}
}
