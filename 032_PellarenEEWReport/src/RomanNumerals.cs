using System.Globalization;

namespace Pellaren.EEW.Report {
	/// <summary>
	/// Intensities written as Roman numerals.
	/// </summary>
	public static class RomanNumerals {
		private static readonly (int Value, string Numeral)[] s_numerals = [
			(1000, "M"), (900, "CM"), (500, "D"), (400, "CD"), (100, "C"), (90, "XC"),
			(50, "L"), (40, "XL"), (10, "X"), (9, "IX"), (5, "V"), (4, "IV"), (1, "I"),
		];

		/// <summary>
		/// 1 to 12 give the single Roman numeral characters (Ⅰ to Ⅻ); other positive numbers are
		/// spelled with Latin letters, and 0 or less gives "-".
		/// </summary>
		public static string ToRomanNumeralChar(int value, CultureInfo culture) {
			if (value <= 0) return "-";
			if (value <= 12) return ((char)('\u2160' + value - 1)).ToString();
			var result = "";
			foreach (var (v, numeral) in s_numerals) {
				for (; value >= v; value -= v) result += numeral;
			}
			return result;
		}

		/// <summary>
		/// An intensity property showing the rounded intensity as a Roman numeral, with the
		/// severity of the exact value.
		/// </summary>
		public static ReportViewModelProperty CreateRomanIntensityProperty(ReportViewModelPropertyType type, string? key, float intensity, CultureInfo culture, ISeverityScheme scheme, int accuracyOrder) =>
			new(type, key, ToRomanNumeralChar((int)MathF.Round(intensity), culture), scheme, intensity) { AccuracyOrder = accuracyOrder };
	}
}
