/*
 * Turns a tsunami report into a spoken entry: a title from the report type, then a headline with
 * origin time, place and magnitude, then one line for each warning area. The place comes from the
 * context when it can name the epicentre's coordinates, and from the report's own epicentre text
 * otherwise. Resource lookups fall back to the raw report strings where no localized entry exists.
 * The culture passed by reference may be changed by the resource and by the context.
 */
using Pellaren.EEW.CWAOpenData.Model;
using Pellaren.EEW.TTS;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Pellaren.EEW.CWAOpenData.TTS {
	public class CWATsunamiTTSMessageGenerator : IContextedGenerator<Tsunami, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(Tsunami e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			// A null context is replaced by the empty instance, so callers may pass none.
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var ts = res.RootMessageStringSet;
			var info = e.EarthquakeInfo;
			// A report type with no localized title is spoken as its own string.
			var title = ts.GetStringSetRequired("TsunamiTitles").GetString(e.ReportType) ?? e.ReportType;
			CWAOpenDataUtils.GetCoordinates(info.Epicenter, out var lat, out var lon);
			// Names are looked up in Local.Culture, and the context may change culture, which
			// every format call after this line uses.
			if (!context.NameLocation(lat, lon, Local.Culture, ref culture, out var loc)) loc = info.Epicenter.Location;

			var sb = new StringBuilder();
			sb.AppendLine(title);
			sb.AppendFormat(culture, ts.GetStringRequired("TsunamiHeadline"), info.OriginTime, loc, info.EarthquakeMagnitude.MagnitudeValue);
			sb.AppendLine();
			// The areas are spoken from the highest wave forecast, each with its arrival time.
			var areas = e.TsunamiWave?.WarningAreas ?? [];
			var names = ts.GetStringSetRequired("Areas");
			var heights = ts.GetStringSetRequired("WaveHeights");
			// Areas are sorted by a key derived from the wave-height text, not by the text itself.
			// OrderByDescending is stable, so areas with equal keys keep their report order.
			foreach (var area in areas.OrderByDescending(a => CWAOpenDataUtils.KeyTsunamiForecastWaveHeight(a.WaveHeight))) {
				sb.AppendLine(string.Format(culture, ts.GetStringRequired("Area"),
					names.GetString(area.AreaName) ?? area.AreaName, heights.GetString(area.WaveHeight) ?? area.WaveHeight, area.ArrivalTime));
			}
			// A report with areas is a warning and spoken first, with the tsunami sound.
			return new TTSEntry(culture, title, sb.ToString(), areas.Length > 0 ? 0 : 1, areas.Length > 0 ? "tsunami" : "eq_d");
		}
	}
}
