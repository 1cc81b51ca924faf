using System;
using System.Globalization;
using System.Linq;
using Pellaren.Common.Compat;
using Pellaren.EEW.JMA;
using Pellaren.EEW.JMAAtom.Model;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.JMAAtom {
	/// <summary>
	/// Makes a report of a JMA XML report: earthquakes with their hypocentre, magnitude and
	/// intensities, tsunami forecasts with their highest category, and volcanic warnings.
	/// </summary>
	public class JMAAtomRVMGenerator : IContextedGenerator<JMAReport, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(JMAReport e, IRVMGeneratorContext ctx, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e);
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref culture);
			var res = lr.RootMessageStringSet;
			var vm = new ReportViewModel {
				Title = res.GetStringSetRequired("Title").GetString(e.Control.Title) ?? e.Head.Title,
				Source = res.GetStringRequired("AuthorityName"),
				// The time observed (intensity reports) or forecast for, else the time of issue; an
				// earthquake's origin time replaces it below.
				Time = e.Head.TargetDateTime ?? e.Head.ReportDateTime,
				TimeZone = Local.TimeZone,
			};
			// All reports of one event share its ID; the reports of one type are revisions.
			vm.GroupKeys.Add(new EventGroupKey(e.Head.EventID));
			vm.GroupKeys.Add(new ReportUnitKey(e.Control.Title, e.Head.EventID));
			vm.RevisionKey = new ReportRevisionKey(e.Head.ReportDateTime, e.Head.InfoType == "取消");
			if (e.Body is Model.Seismology.Body b) AddSeismology(vm, b, res, ctx, culture);
			else if (e.Body is Model.Volcanology.Body v) AddVolcanology(vm, v, res, ctx);
			return vm;
		}

		private static void AddSeismology(ReportViewModel vm, Model.Seismology.Body b, IMessageStringSet res, IRVMGeneratorContext ctx, CultureInfo culture) {
			var eq = b.Earthquakes.FirstOrDefault();
			var area = eq?.Hypocenter?.Area;
			// An unknown hypocentre has a coordinate with no point, whose latitude is NaN.
			var coord = area?.Coordinates.FirstOrDefault(c => !double.IsNaN(c.Latitude));
			// The depth is the height below sea level; "ごく浅い" (very shallow) is a height of +0,
			// which gives 0 this way rather than -0.
			var depth = coord?.Height is double height ? (float)((0 - height) / 1000) : (float?)null;
			var magnitude = eq?.Magnitude is { } m && !float.IsNaN(m.Value) ? m : null;
			var io = b.Intensity?.Observation;
			if (eq?.OriginTime is DateTimeOffset origin) {
				vm.Time = origin;
				if (coord is not null && magnitude is not null)
					vm.GroupKeys.Add(new HypocenterGroupKey(coord.Latitude, coord.Longitude, origin.UtcDateTime, magnitude.Value, depth));
			}
			if (area is not null) {
				if (coord is null || !ctx.NameLocationTo(vm, coord.Latitude, coord.Longitude, Local.Culture, culture)) {
					vm.Location = area.Name;
					vm.LocationSpecificity = LocationSpecificity.Region;
				}
			}
			// Without a hypocentre (the first intensity report), the area of the strongest shaking
			// names the report.
			else if (io?.Prefs.SelectMany(p => p.Areas).FirstOrDefault(a => a.MaxInt == io.MaxInt) is { } top) {
				vm.Location = top.Name;
				vm.LocationSpecificity = LocationSpecificity.Region;
			}
			// The highest tsunami category of the forecast areas.
			if (b.Tsunami?.Forecast?.Items.Select(i => i.Category?.Kind).OfType<Model.Seismology.TsunamiKind>().MaxBy(k => k.Code.GetTsunamiWarningSeverity()) is { } kind)
				vm.Properties.Add(new("TsunamiWarning:JMA", res.GetStringRequired("PropertyTsunami"), res.GetStringSetRequired("TsunamiCategory").GetString(kind.Code) ?? kind.Name, kind.Code.GetTsunamiWarningSeverity()));
			if (io?.MaxInt is string maxInt)
				vm.Properties.Add(new("Intensity:JMA", res.GetStringRequired("PropertyMaxIntensity"), maxInt.ToShortDisplayShindo() ?? maxInt, ctx.SeverityScheme, maxInt) { AccuracyOrder = 100 });
			if (io?.MaxLgInt is string maxLgInt)
				vm.Properties.Add(new("Intensity:JMALPGM", res.GetStringRequired("PropertyMaxLongPeriodIntensity"), maxLgInt, ctx.SeverityScheme, maxLgInt) { AccuracyOrder = 100 });
			if (magnitude is not null)
				vm.Properties.Add(new(magnitude.Type == "Mw" ? ReportViewModelPropertyType.Magnitude_Moment : "Magnitude:JMA", res.GetStringRequired("PropertyMagnitude"), magnitude.Value.ToString("F1", culture), ctx.SeverityScheme, magnitude.Value) { AccuracyOrder = 10 });
			if (depth is float d)
				vm.Properties.Add(new("HypocenterDepth", res.GetStringRequired("PropertyDepth"), string.Format(culture, res.GetStringRequired("PropertyDepthValue"), d), ctx.SeverityScheme, d) { AccuracyOrder = 10 });
		}

		private static void AddVolcanology(ReportViewModel vm, Model.Volcanology.Body v, IMessageStringSet res, IRVMGeneratorContext ctx) {
			// The warning of the volcano the report is about.
			var item = v.VolcanoInfo.SelectMany(i => i.Items).FirstOrDefault(i => i.Areas?.CodeType == "火山名");
			if (item?.Areas.Items.FirstOrDefault() is not { } volcano) return;
			vm.Location = volcano.Name;
			vm.LocationSpecificity = LocationSpecificity.Locality;
			vm.Properties.Add(new("VolcanicWarning:JMA", res.GetStringRequired("PropertyVolcanicWarning"), item.Kind.Name, item.Kind.Code.GetVolcanicWarningSeverity()));
		}

		private sealed record EventGroupKey(string EventID) : IReportGroupKey;
		private sealed record ReportUnitKey(string Type, string EventID) : IReportUnitKey;
		/// <summary>
		/// Revisions of one report type and event are ordered by their time of issue.
		/// </summary>
		private sealed record ReportRevisionKey(DateTimeOffset ReportDateTime, bool IsCancellation) : IReportRevisionKey {
			public bool IsComparableWith(IReportRevisionKey key) => key is ReportRevisionKey;
			public int CompareTo(IReportRevisionKey? key) {
				if (key is not ReportRevisionKey k) throw new ArgumentException("Mismatched revision key type.");
				return ReportDateTime.CompareTo(k.ReportDateTime);
			}
		}
	}
}
