using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Pellaren.EEW.BMKGOpenData;

public static partial class BMKGHelpers {
	[GeneratedRegex(@"^(?<low>[IVX]+)(?:\s*-\s*(?<high>[IVX]+))?\s+(?<area>.+)$")]
	private static partial Regex IntensityEntryRegex();

	/// <summary>
	/// Splits BMKG's felt list ("III-IV Kab. Sukabumi, II Cianjur") into (lowest, highest, area) per
	/// entry, the Roman MMI as written; a single level is both lowest and highest. An entry without
	/// a level gives empty levels and the whole entry as the area.
	/// </summary>
	public static IEnumerable<(string Low, string High, string Area)> ExtractIntensity(string intensity) {
		foreach (var part in intensity.Split(',', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries)) {
			var match = IntensityEntryRegex().Match(part);
			if (!match.Success) {
				yield return ("", "", part);
				continue;
			}
			var low = match.Groups["low"].Value;
			var high = match.Groups["high"].Success ? match.Groups["high"].Value : low;
			yield return (low, high, match.Groups["area"].Value);
		}
	}

	/// <summary>
	/// Reads BMKG's "lat,lon" coordinates.
	/// </summary>
	public static bool ExtractCoordinates(string coordinates, out float lat, out float lon) {
		lat = lon = 0;
		var parts = coordinates?.Split(',');
		return parts is { Length: 2 }
			&& float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
			&& float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lon);
	}

	/// <summary>
	/// Reads BMKG's depth ("10 km") in kilometres.
	/// </summary>
	public static bool ExtractDepth(string depth, out float km) {
		km = 0;
		return depth is not null && float.TryParse(depth.Replace("km", "", System.StringComparison.OrdinalIgnoreCase).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out km);
	}

	/// <summary>
	/// The value of a Roman numeral in Latin letters (subtractive form, "IV" = 4); 0 for an empty
	/// string or one with other characters.
	/// </summary>
	public static int RomanToInteger(this string roman) {
		int result = 0, next = 0;
		for (int i = (roman?.Length ?? 0) - 1; i >= 0; i--) {
			int value = char.ToUpperInvariant(roman![i]) switch {
				'I' => 1, 'V' => 5, 'X' => 10, 'L' => 50, 'C' => 100, 'D' => 500, 'M' => 1000, _ => 0,
			};
			if (value == 0) return 0;
			result += value < next ? -value : value;
			next = System.Math.Max(next, value);
		}
		return result;
	}
}
