/*
 * Builds the spoken message for one BMKG earthquake: a title, a headline with local time, place,
 * magnitude and an optional depth, then the felt areas grouped by intensity. Coordinates and depth
 * are read by the BMKGHelpers parsers. The place falls back to BMKG's region text when the
 * coordinates don't parse or the context can't name the point.
 */
using Pellaren.EEW.TTS;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Pellaren.EEW.BMKGOpenData.TTS {
	public class BMKGEarthquakeTTSMessageGenerator : IContextedGenerator<BMKGEarthquake, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(BMKGEarthquake e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var stringSet = res.RootMessageStringSet;

			var sb = new StringBuilder();
			sb.AppendLine(stringSet.GetStringRequired("Title"));
			// A name in the local culture first, then BMKG's own description of the place.
			string loc = e.Region;
			if (BMKGHelpers.ExtractCoordinates(e.Coordinates, out var lat, out var lon)
				&& context.NameLocation(lat, lon, Local.Culture, ref culture, out var name))
				loc = name;
			// The origin time is converted to Western Indonesia Time before formatting, so the
			// spoken time matches BMKG's local clock.
			sb.AppendFormat(culture, stringSet.GetStringRequired("Headline"), TimeZoneInfo.ConvertTime(e.DateTime, Local.TimeZone), loc, e.Magnitude);
			if (BMKGHelpers.ExtractDepth(e.Depth, out var depth))
				sb.AppendFormat(culture, stringSet.GetStringRequired("HeadlineDepth"), depth);
			sb.AppendLine();
			if (e.Intensity is { } intensity) {
				// Areas by their strongest level, strongest first.
				var c = culture;
				// RomanToInteger gives 0 for an entry without a level, so such entries are
				// dropped. For example, "III-IV Kab. Sukabumi, II Cianjur" gives a level-4 group
				// and then a level-2 group.
				var areas = BMKGHelpers.ExtractIntensity(intensity)
					.Where(i => i.High.RomanToInteger() > 0)
					.GroupBy(i => i.High.RomanToInteger())
					.OrderByDescending(g => g.Key)
					.Select(g => string.Format(c, stringSet.GetStringRequired("IntensityArea"), g.Key, string.Join(stringSet.GetStringRequired("MediumItemSeparator"), g.Select(i => i.Area))))
					.ToList();
				// If every entry was dropped, no felt line is spoken.
				if (areas.Count > 0)
					sb.AppendLine(string.Format(culture, stringSet.GetStringRequired("Felt"), string.Join(stringSet.GetStringRequired("LargeItemSeparator"), areas)));
			}
			return new TTSEntry(culture, stringSet.GetStringRequired("Title"), sb.ToString(), 0, "eq_d");
		}
	}
}
