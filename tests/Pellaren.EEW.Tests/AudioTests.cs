using System.Globalization;
using Pellaren.Audio;
using Pellaren.EEW.Core.Audio;
using Pellaren.EEW.TTS;
using Xunit;

namespace Pellaren.EEW.Tests;

public class AudioTests {
	/// <summary>
	/// The app's sound files (Assets/sounds/NAME.ogg), as its player opens them, logged by name.
	/// </summary>
	private sealed class LoggingSoundPlayer(List<string> log) : SoundPlayer([typeof(Pellaren.Audio.OpenSLES.Engine)], AudioUsage.NotificationEvent) {
		protected override Stream? Open(string path) {
			var sound = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", "sounds", path + ".ogg"));
			lock (log) log.Add("sound " + path);
			return sound;
		}
	}

	/// <summary>
	/// A speech engine that keeps speaking "first" until stopped and finishes anything else at once.
	/// </summary>
	private sealed class LoggingTTSWorker(List<string> log) : TTSWorker(new LoggingSoundPlayer(log)) {
		private volatile bool _speaking;
		public readonly ManualResetEventSlim Speaking = new();
		protected override bool IsSpeaking() => _speaking;
		protected override void StopCurrent() {
			lock (log) log.Add("stop");
			_speaking = false;
		}
		protected override void BeginSpeak(CultureInfo culture, string content) {
			lock (log) log.Add("speak " + content);
			_speaking = content == "first";
			Speaking.Set();
		}
	}

	[Fact]
	public void AMoreUrgentEntryIsSpokenFirstAfterItsSound() {
		var log = new List<string>();
		using var tts = new LoggingTTSWorker(log);
		var en = CultureInfo.GetCultureInfo("en");
		tts.PushEntry(new TTSEntry(en, "t", "first", 1, "eq_d"));
		Assert.True(tts.Speaking.Wait(TimeSpan.FromSeconds(10)));
		tts.PushEntry(new TTSEntry(en, "t", "last", 3, "eq_d"));
		tts.PushEntry(new TTSEntry(en, "t", "urgent", 0, "tsunami"));
		var deadline = DateTime.UtcNow.AddSeconds(10);
		while (DateTime.UtcNow < deadline && log.Count < 7) Thread.Sleep(10);
		lock (log)
			Assert.Equal(["sound eq_d", "speak first", "stop", "sound tsunami", "speak urgent", "sound eq_d", "speak last"], log);
	}

	/// <summary>
	/// The symbols of a signal, told apart by the sign changes within each: the 1024 Hz mark
	/// makes 32 in a symbol, the 640 Hz space 20, silence none.
	/// </summary>
	private static List<byte> Demodulate(FskSignalAudioSource source, int samplesPerSymbol) {
		var samples = new float[source.FrameLength];
		Assert.Equal(samples.Length, source.Read(samples));
		var symbols = new List<byte>();
		for (int s = 0; s < samples.Length; s += samplesPerSymbol) {
			var symbol = samples.AsSpan(s, samplesPerSymbol);
			int changes = 0;
			for (int i = 1; i < symbol.Length; i++)
				if (symbol[i] > 0 != symbol[i - 1] > 0) changes++;
			symbols.Add(symbol.ContainsAnyExcept(0f) ? (byte)(changes > 26 ? 1 : 0) : (byte)2);
		}
		return symbols;
	}

	private static string Bits(List<byte> symbols, int start, int count) => string.Concat(symbols.GetRange(start, count));

	[Fact]
	public void TheWarningStartSignalCarriesTheDateAndTheHour() {
		var format = new WaveFormat { Channels = 1, SampleFormat = SampleFormat.Float32, SampleRate = 8192 };
		// 2024-01-01 16:05: odd blocks name the hour before, flagged, since it is within ten
		// minutes of the hour.
		var region = new byte[] { 1, 0, 1, 0, 1, 0, 1, 0, 1, 1, 0, 0 };
		var signal = new JapanEmergencyWarningBeginSignalAudioSource(format, true, region, new DateTime(2024, 1, 1, 16, 5, 0));

		// 64 silent symbols, 4 of sync, and 4 blocks of 96, at 64 symbols a second.
		Assert.Equal(8192L * (64 + 4 + 4 * 96) / 64, signal.FrameLength);
		var symbols = Demodulate(signal, 8192 / 64);
		Assert.Equal(Enumerable.Repeat((byte)2, 64), symbols.Take(64));
		Assert.Equal("1100", Bits(symbols, 64, 4));
		for (int block = 0; block < 4; block++) {
			int b = 68 + block * 96;
			Assert.Equal("0000111001101101", Bits(symbols, b, 16));
			Assert.Equal("10" + string.Concat(region) + "00", Bits(symbols, b + 16, 16));
			// Date: 010, the 1st (1 sent least significant bit first), not shifted, January (1 | 16).
			Assert.Equal("010" + "10000" + "0" + "10001" + "00", Bits(symbols, b + 48, 16));
			// Hour: 011, 16 or 15 (the hour XOR 24), the shift flag.
			Assert.Equal("011" + (block % 2 == 0 ? "00010" + "0" : "11101" + "1"), Bits(symbols, b + 80, 9));
		}
	}
}
