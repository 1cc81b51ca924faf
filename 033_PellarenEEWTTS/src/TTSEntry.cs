using System.Globalization;

namespace Pellaren.EEW.TTS {
	/// <summary>
	/// One spoken message: its language, title, text, priority and the sound played before it.
	/// </summary>
	public class TTSEntry(CultureInfo culture, string title, string text, int priority, string sound) {
		public CultureInfo Culture { get; } = culture;
		public string Title { get; } = title;
		public string Text { get; } = text;
		/// <summary>
		/// Lower values are spoken first; the engine adds the priority offset of the entry's language.
		/// </summary>
		public int Priority { get; set; } = priority;
		public string Sound { get; } = sound;
	}

	/// <summary>
	/// What speech generators get from the engine: the location namer.
	/// </summary>
	public interface ITTSMessageGeneratorContext {
		bool NameLocation(double lat, double lon, CultureInfo localCulture, ref CultureInfo targetCulture, out string name);

		/// <summary>
		/// How far a report's time may lie from now for it to be spoken; by default any.
		/// </summary>
		public TimeSpan NowcastWarningDelayTolerance => TimeSpan.MaxValue;
	}

	/// <summary>
	/// The context speech generators use when they are given none: no location names.
	/// </summary>
	public sealed class EmptyTTSMessageGeneratorContext : ITTSMessageGeneratorContext {
		public static EmptyTTSMessageGeneratorContext Instance { get; } = new();

		public bool NameLocation(double lat, double lon, CultureInfo localCulture, ref CultureInfo targetCulture, out string name) {
			name = null!;
			return false;
		}
	}
}
