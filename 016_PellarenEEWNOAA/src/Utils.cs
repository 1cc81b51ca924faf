/*
 * Helpers for bulletin text: repairing odd date-time strings, mapping alert categories to a
 * severity number, normalizing zone names, and expanding NWS zone code strings into single zone
 * codes or state prefixes. Both zone methods are iterators, so none of their code, not even the
 * null check, runs until the result is enumerated.
 */
using Pellaren.Common.Compat;
using System.Text.RegularExpressions;

namespace Pellaren.EEW.NOAA;

public static partial class Utils {
	[GeneratedRegex(@"^(\d{4}-\d{2}-\d{2})-?T(\d{2}:\d{2}:\d{2})([+-]\d{2}:\d{2})?\s?\w*$")]
	private static partial Regex BadDateTimeRegex();
	/// <summary>
	/// Drops an optional dash before T and any trailing word, and appends Z when no offset is
	/// present. For example, "yyyy-MM-dd-Thh:mm:ss UTC" becomes "yyyy-MM-ddThh:mm:ssZ". A string
	/// that does not match comes back unchanged.
	/// </summary>
	public static string FixBadDateTimeFormat(string s) {
		var match = BadDateTimeRegex().Match(s);
		if (!match.Success) return s;
		if (!match.Groups[3].Success) return match.Result("$1T$2Z");
		return match.Result("$1T$2$3");
	}

	/// <summary>
	/// Uses an exact, case-sensitive match. Null or any other text gives -1.
	/// </summary>
	public static float GetTsunamiWarningSeverity(string? category) => category switch {
		"Information" => 0f,
		"Threat" => 0.375f,
		"Potential Threat" => 0.25f,
		">3.0 meters" => 1.25f,
		"1-3 meters" => 1f,
		"0.3-1 meters" => 0.75f,
		"0-0.3 meters" => 0.5f,
		"Watch" => 0.75f,
		"Advisory" => 0.875f,
		"Warning" => 1f,
		_ => -1f
	};

	/// <summary>
	/// Null stays null. Otherwise the text is trimmed, every period is removed and the result is
	/// upper-cased, so " St. Lucia " becomes "ST LUCIA".
	/// </summary>
	public static string? NormalizeTsunamiThreatZoneName(string? name)
		=> name?.Trim().Replace(".", "", StringComparison.Ordinal).ToUpperInvariant();

	public static IEnumerable<string?> ExtractNWSZones(string? zones) {
		ThrowHelper.ThrowIfNull(zones);
		zones = zones.Trim().Replace(" ", "", StringComparison.Ordinal);
		string? prefix = null;
		// Example: for "CAZ041-043>045-081200-", CAZ041 sets the prefix CA and yields CA041,
		// 043>045 yields CA043, CA044 and CA045, and the six-digit group 081200 is skipped. The
		// prefix carries over to later groups, and the character at index 2 is dropped.
		foreach (var seq in zones.Split('-', StringSplitOptions.RemoveEmptyEntries)) {
			string? remaining = seq;
			if (char.IsLetter(seq[0])) {
				prefix = seq[..2];
				remaining = seq[3..];
			}
			if (!char.IsDigit(remaining[0])) throw new FormatException("Invalid NWS zones string.");
			if (remaining.Length == 3) {
				if (prefix == null) throw new FormatException("Invalid NWS zones string.");
				yield return prefix + remaining;
			}
			else if (remaining.Length == 6) continue;
			else if (remaining.Length == 7) {
				if (remaining[3] != '>') throw new FormatException("Invalid NWS zones string.");
				for (int i = int.Parse(remaining[..3], System.Globalization.CultureInfo.InvariantCulture); i <= int.Parse(remaining[4..], System.Globalization.CultureInfo.InvariantCulture); i++) {
					yield return prefix + i.ToString("D3", System.Globalization.CultureInfo.InvariantCulture);
				}
			}
			else throw new FormatException("Invalid NWS zones string.");
		}
	}

	public static IEnumerable<string?> ExtractNWSStates(string? zones) {
		ThrowHelper.ThrowIfNull(zones);
		zones = zones.Trim().Replace(" ", "", StringComparison.Ordinal);
		foreach (var seq in zones.Split('-', StringSplitOptions.RemoveEmptyEntries)) {
			// Yields the first two characters of each group that starts with a letter. Repeats are
			// kept.
			if (char.IsLetter(seq[0])) yield return seq[..2];
		}
	}
}
