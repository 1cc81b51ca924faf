/*
 * Turns 1–12 into single-character numerals; other values become culture-formatted digits.
 */
using System.Globalization;

namespace Pellaren.EEW.GeoNet
{
	/// <summary>
	/// Helper functions.
	/// </summary>
	public static class Helpers
	{
		public static string ToRomanNumeral(int value, CultureInfo culture) {
			if (value < 1 || value > 12) return value.ToString(culture);
			// Consecutive code points: 1 gives 0x2160, 12 gives 0x216B.
			return ((char)(0x2160 + value - 1)).ToString();
		}
	}
}
