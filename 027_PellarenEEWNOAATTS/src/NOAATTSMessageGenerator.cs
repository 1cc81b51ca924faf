using Pellaren.Common.Compat;
using Pellaren.EEW.NOAA.Model;
using Pellaren.EEW.TTS;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Pellaren.EEW.NOAA.TTS {
	public class NOAATTSMessageGenerator : IContextedGenerator<tsunamiEvent, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(tsunamiEvent e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var ts = res.RootMessageStringSet;
			var bulletin = e.TWCBulletin;
			var seismicInfo = bulletin.preliminarySeismicInformation;
			var title = ts.GetStringSetRequired("Title").GetString(bulletin.WMOID.Value) ?? bulletin.bulletinName.Trim();

			var sb = new StringBuilder();
			sb.AppendLine(title);
			// As in the report, the feed's first region name stands in when the context cannot
			// name the epicentre.
			if (!context.NameLocation(seismicInfo.lat, seismicInfo.@long, Local.Culture, ref culture, out var loc)) loc = seismicInfo.locationName[0];
			if (DateTimeOffset.TryParse(Utils.FixBadDateTimeFormat(seismicInfo.originTime), CultureInfo.InvariantCulture, DateTimeStyles.None, out var ot)) {
				sb.AppendFormat(culture, ts.GetStringRequired("Headline"), ot.UtcDateTime, loc, seismicInfo.magnitude.Value);
			}
			else {
				sb.AppendFormat(culture, ts.GetStringRequired("HeadlineNoTime"), loc, seismicInfo.magnitude.Value);
			}
			sb.AppendLine();

			// Segments with a threat are spoken from the most severe, each with its zones or, without
			// zones, its region. Without any, the bulletin's category (picked as in the report) says
			// why.
			var alerts = bulletin.bulletinAreas
				.Where(s => Utils.GetTsunamiWarningSeverity(s.segmentCategory) > 0)
				.OrderByDescending(s => Utils.GetTsunamiWarningSeverity(s.segmentCategory))
				.ToList();
			var categories = ts.GetStringSetRequired("Category");
			foreach (var seg in alerts) {
				var areas = seg.zone is { Length: > 0 }
					? string.Join(ts.GetStringRequired("ItemSeparator"), seg.zone.Select(z => z.zoneLocation))
					: seg.regionName?.Trim();
				// The sentence's own full stop ends it, also after an abbreviated name ("MIDWAY IS.").
				sb.AppendLine(string.Format(culture, ts.GetStringRequired("Segment"), categories.GetString(seg.segmentCategory) ?? seg.segmentCategory, areas?.TrimEnd('.')));
			}
			if (alerts.Count == 0) {
				var cat = bulletin.bulletinAreas.OrderByDescending(s => Utils.GetTsunamiWarningSeverity(s.segmentCategory)).FirstOrDefault()?.segmentCategory ?? "Cancellation";
				sb.AppendLine(ts.GetStringSetRequired("NoAlert").GetStringOrDefault(cat, ""));
			}
			return new TTSEntry(culture, title, sb.ToString(), alerts.Count > 0 ? 0 : 1, alerts.Count > 0 ? "tsunami" : "eq_d");
		}
	}
}
