using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.CENC {
	/// <summary>
	/// Reads the place names of the China Earthquake Networks Center (CENC), such as
	/// "四川宜宾市长宁县（疑似爆破）": a place, then an optional bracketed affix that qualifies the
	/// event.
	/// </summary>
	public static partial class CENCHelpers {
		[GeneratedRegex(@"^(?<location>.*?)\s*[（(](?<affix>[^（）()]+)[）)]\s*$")]
		private static partial Regex AffixRegex();

		[GeneratedRegex("(县|区|旗|市)$")]
		private static partial Regex LocalitySuffixRegex();

		/// <summary>
		/// Splits the affix off the place name. The affix comes in the culture's words where the
		/// messages hold them, else as written; null when there is none.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ExtractLocationAffixes(string hypocenter, out string? affix, CultureInfo culture) {
			affix = null;
			if (hypocenter is null) return null!;
			var match = AffixRegex().Match(hypocenter);
			if (!match.Success) return hypocenter;
			var text = match.Groups["affix"].Value;
			CultureInfo? c = culture;
			using var resource = new LocalizedResource("", ref c);
			affix = resource.RootMessageStringSet.GetStringOrDefault(text, text);
			return match.Groups["location"].Value;
		}

		/// <summary>
		/// A name down to a county, district, banner or city names a locality; others name a
		/// region.
		/// </summary>
		public static LocationSpecificity GetSpecificity(string location) =>
			location is not null && LocalitySuffixRegex().IsMatch(location) ? LocationSpecificity.Locality : LocationSpecificity.Region;
	}
}
