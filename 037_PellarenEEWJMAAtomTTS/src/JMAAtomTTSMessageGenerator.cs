using Pellaren.Common.Compat;
using Pellaren.EEW.JMAAtom.Model;
using Pellaren.EEW.TTS;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Pellaren.EEW.JMAAtom.TTS {
	/// <summary>
	/// Speaks a JMA XML report: an earthquake's place, magnitude, depth and intensity, the areas
	/// of each tsunami category, or a volcano's warning. Names of places come from the report, in
	/// Japanese, unless the context names the hypocentre.
	/// </summary>
	public class JMAAtomTTSMessageGenerator : IContextedGenerator<JMAReport, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(JMAReport e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e);
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var set = res.RootMessageStringSet;
			// The report types and tsunami categories are named in the source's messages.
			CultureInfo? sourceCulture = culture;
			using var sourceRes = new LocalizedResource(LocalText.GetCategoryPrefix<JMAAtomWorker>(), ref sourceCulture);
			var source = sourceRes.RootMessageStringSet;
			var title = source.GetStringSetRequired("Title").GetString(e.Control.Title) ?? e.Head.Title;
			var sb = new StringBuilder();
			sb.AppendLine(title);
			if (e.Body is Model.Seismology.Body b) AppendSeismology(sb, b, set, source, context, culture);
			else if (e.Body is Model.Volcanology.Body v) AppendVolcanology(sb, v, set, culture);
			return new TTSEntry(culture, title, sb.ToString(), 0, "eq_d");
		}

		private static void AppendSeismology(StringBuilder sb, Model.Seismology.Body b, IMessageStringSet set, IMessageStringSet source, ITTSMessageGeneratorContext context, CultureInfo culture) {
			var eq = b.Earthquakes.FirstOrDefault();
			var io = b.Intensity?.Observation;
			if (eq?.Hypocenter?.Area is { } area && eq.OriginTime is DateTimeOffset origin) {
				// An unknown hypocentre has a coordinate with no point, whose latitude is NaN.
				var coord = area.Coordinates.FirstOrDefault(c => !double.IsNaN(c.Latitude));
				if (coord is null || !context.NameLocation(coord.Latitude, coord.Longitude, Local.Culture, ref culture, out var place)) place = area.Name;
				sb.AppendLine(string.Format(culture, set.GetStringRequired("Earthquake"), origin, place));
				if (eq.Magnitude is { } m && !float.IsNaN(m.Value))
					sb.AppendLine(string.Format(culture, set.GetStringRequired("Magnitude"), m.Value));
				// The depth is the height below sea level; a height of +0 (very shallow) gives 0
				// this way rather than -0.
				if (coord?.Height is double height)
					sb.AppendLine(string.Format(culture, set.GetStringRequired("Depth"), (0 - height) / 1000));
				if (io?.MaxInt is string maxInt)
					sb.AppendLine(string.Format(culture, set.GetStringRequired("MaxIntensity"), IntensityName(maxInt, set)));
			}
			// Without a hypocentre (the first intensity report), the areas of the strongest shaking.
			else if (io?.MaxInt is string maxInt) {
				var areas = io.Prefs.SelectMany(p => p.Areas).Where(a => a.MaxInt == maxInt).Select(a => a.Name);
				sb.AppendLine(string.Format(culture, set.GetStringRequired("IntensityAreas"), IntensityName(maxInt, set), string.Join(set.GetStringRequired("ItemSeparator"), areas)));
			}
			// Each tsunami category in force with its areas, the highest first.
			var categories = b.Tsunami?.Forecast?.Items
				.Where(i => i.Category?.Kind.Code.GetTsunamiWarningSeverity() >= 0)
				.GroupBy(i => i.Category!.Kind.Code)
				.OrderByDescending(g => g.Key.GetTsunamiWarningSeverity()) ?? Enumerable.Empty<IGrouping<string, Model.Seismology.TsunamiItem>>();
			foreach (var category in categories) {
				var name = source.GetStringSetRequired("TsunamiCategory").GetString(category.Key) ?? category.First().Category!.Kind.Name;
				sb.AppendLine(string.Format(culture, set.GetStringRequired("Tsunami"), name, string.Join(set.GetStringRequired("ItemSeparator"), category.Select(i => i.Area.Name))));
			}
		}

		private static void AppendVolcanology(StringBuilder sb, Model.Volcanology.Body v, IMessageStringSet set, CultureInfo culture) {
			foreach (var item in v.VolcanoInfo.SelectMany(i => i.Items).Where(i => i.Areas?.CodeType == "火山名")) {
				foreach (var volcano in item.Areas.Items)
					sb.AppendLine(string.Format(culture, set.GetStringRequired("Volcano"), volcano.Name, item.Kind.Name));
			}
		}

		/// <summary>
		/// The spoken name of an intensity class, e.g. "5 lower" for "5-"; classes not listed are
		/// spoken as written.
		/// </summary>
		private static string IntensityName(string intensity, IMessageStringSet set) =>
			set.GetStringSetRequired("Intensity").GetString(intensity) ?? intensity;
	}
}
