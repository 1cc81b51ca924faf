using System.Globalization;

namespace Pellaren.EEW.JMA {
	/// <summary>
	/// The message sets of JMA's codes.
	/// </summary>
	public static class JMAMessages {
		/// <summary>
		/// The names of the epicentre areas (震央地名) by their JMA code, as JMA writes them.
		/// </summary>
		public static LocalizedResource AreaEpicenter(CultureInfo culture) => new("Pellaren.EEW.JMA.AreaEpicenter", ref culture);
	}
}
