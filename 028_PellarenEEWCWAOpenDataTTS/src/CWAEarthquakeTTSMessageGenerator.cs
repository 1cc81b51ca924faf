/*
 * Builds a spoken message from a CWA earthquake report: a title, a headline with origin time,
 * place, magnitude and depth, and, when shaking areas are listed, a line naming the highest
 * intensity class and its counties. The place comes from the context, falling back to the feed's
 * epicentre text.
 */
using Pellaren.EEW.CWA;
using Pellaren.EEW.CWAOpenData.Model;
using Pellaren.EEW.TTS;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Pellaren.EEW.CWAOpenData.TTS {
	public class CWAEarthquakeTTSMessageGenerator : IContextedGenerator<Earthquake, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(Earthquake e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var ts = res.RootMessageStringSet;
			var info = e.EarthquakeInfo;
			CWAOpenDataUtils.GetCoordinates(info.Epicenter, out var lat, out var lon);
			// The feed's own text names the epicentre when the context cannot.
			if (!context.NameLocation(lat, lon, Local.Culture, ref culture, out var loc)) loc = info.Epicenter.Location;

			var sb = new StringBuilder();
			sb.AppendLine(ts.GetStringRequired("EarthquakeTitle"));
			sb.AppendFormat(culture, ts.GetStringRequired("Headline"), info.OriginTime, loc, info.EarthquakeMagnitude.MagnitudeValue, info.FocalDepth);
			sb.AppendLine();
			// The counties of the highest intensity class are named.
			if (e.Intensity?.ShakingAreas is { Length: > 0 } areas) {
				// Every area in top shares the highest key, so the first one's intensity text
				// labels the whole line.
				var max = areas.Max(a => a.AreaIntensity.KeyIntensity());
				var top = areas.Where(a => a.AreaIntensity.KeyIntensity() == max).ToList();
				var counties = ts.GetStringSetRequired("Counties");
				// Distinct drops a county listed in more than one area, so each is spoken once.
				sb.AppendLine(string.Format(culture, ts.GetStringRequired("MaxIntensity"),
					ts.GetStringSetRequired("Intensities").GetString(top[0].AreaIntensity) ?? top[0].AreaIntensity,
					string.Join(ts.GetStringRequired("ItemSeparator"), top.Select(a => counties.GetString(a.CountyName) ?? a.CountyName).Distinct())));
			}
			// The title is read again from the resources, so it always matches the first line of
			// the text.
			return new TTSEntry(culture, ts.GetStringRequired("EarthquakeTitle"), sb.ToString(), 0, "eq_d");
		}
	}
}
