/*
 * Builds the report view of one CWA Open Data tsunami report, in the same shape as the earthquake
 * report. The title is looked up by report type, and the raw type is used when no entry matches.
 * Every report of one tsunami number shares a unit key, and their revisions are ordered by issue
 * time. The highest forecast wave class among the warning areas becomes a property, with its lower
 * bound in metres as the severity value, followed by magnitude and depth.
 */
using System;
using System.Globalization;
using System.Linq;
using Pellaren.Common.Compat;
using Pellaren.EEW.CWAOpenData.Model;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.CWAOpenData;

public class CWATsunamiRVMGenerator : IContextedGenerator<Tsunami, IRVMGeneratorContext, ReportViewModel> {
	public ReportViewModel Generate(Tsunami e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
		ThrowHelper.ThrowIfNull(e);
		// A null context becomes the empty one, so later calls need no null checks.
		ctx ??= EmptyRVMGeneratorContext.Instance;
		using var lr = new LocalizedResource("", ref engineCulture);
		var res = lr.RootMessageStringSet;
		var info = e.EarthquakeInfo;
		CWAOpenDataUtils.GetCoordinates(info.Epicenter, out var lat, out var lon);
		var vm = new ReportViewModel {
			Title = res.GetStringSetRequired("TsunamiTitles").GetString(e.ReportType) ?? e.ReportType,
			Source = res.GetStringRequired("AuthorityName"),
			Time = info.OriginTime,
			TimeZone = Local.TimeZone,
			// The report is current until its valid time; the worker gives one to a report
			// that has none.
			InvalidatedTime = e.ValidTime?.EndTime,
		};
		if (!ctx.NameLocationTo(vm, lat, lon, Local.Culture, engineCulture)) {
			vm.Location = info.Epicenter.Location;
			// The feed's place text is given Region specificity here, where the earthquake report
			// gives it Locality.
			vm.LocationSpecificity = LocationSpecificity.Region;
		}
		var mag = info.EarthquakeMagnitude;
		// The tsunami number alone is the unit key, unlike the earthquake report, which pairs its
		// number with the origin time.
		vm.GroupKeys.Add(new ReportUnitKey(e.TsunamiNo));
		vm.GroupKeys.Add(new HypocenterGroupKey(lat, lon, info.OriginTime.UtcDateTime, mag.MagnitudeValue, info.FocalDepth));
		// The reports of one tsunami are revised in order of issue.
		vm.RevisionKey = new ReportRevisionKey(e.IssueTime);
		// Areas are ranked by KeyTsunamiForecastWaveHeight, so an unknown class (-1) wins only
		// when no area has a known one. For example, areas "1至3公尺" and "3至6公尺" rank 2 and 3, so
		// "3至6公尺" is shown and LowerBound gives 3 as its value.
		if (e.TsunamiWave?.WarningAreas?.MaxBy(a => CWAOpenDataUtils.KeyTsunamiForecastWaveHeight(a.WaveHeight)) is { } area) {
			vm.Properties.Add(new(ReportViewModelPropertyType.TsunamiHeight, res.GetStringRequired("PropertyForecastWaveHeight"),
				res.GetStringSetRequired("WaveHeights").GetString(area.WaveHeight) ?? area.WaveHeight, ctx.SeverityScheme, LowerBound(area.WaveHeight)) { AccuracyOrder = 10 });
		}
		vm.Properties.Add(new(mag.MagnitudeType == "芮氏規模" ? ReportViewModelPropertyType.Magnitude_Local : ReportViewModelPropertyType.Magnitude,
			res.GetStringRequired("PropertyMagnitude"), mag.MagnitudeValue.ToString("F1", engineCulture), ctx.SeverityScheme, mag.MagnitudeValue) { AccuracyOrder = 10 });
		vm.Properties.Add(new(ReportViewModelPropertyType.HypocenterDepth, res.GetStringRequired("PropertyDepth"),
			string.Format(engineCulture, res.GetStringRequired("PropertyDepthValue"), info.FocalDepth), ctx.SeverityScheme, info.FocalDepth) { AccuracyOrder = 10 });
		return vm;
	}

	/// <summary>
	/// The least height in metres of a forecast class, as the map colours them.
	/// </summary>
	private static float LowerBound(string waveHeight) => waveHeight switch {
		"大於6公尺" => 6,
		"3至6公尺" => 3,
		"1至3公尺" => 1,
		"小於1公尺" or "0.3至1公尺" => .3f,
		_ => 0,
	};

	private sealed record ReportUnitKey(int TsunamiNo) : IReportUnitKey;
	private sealed record ReportRevisionKey(DateTimeOffset IssueTime) : IReportRevisionKey {
		/// <summary>
		/// Only another key of this type is comparable; CompareTo throws for any other type.
		/// </summary>
		public bool IsComparableWith(IReportRevisionKey key) => key is ReportRevisionKey;
		public int CompareTo(IReportRevisionKey? key) {
			if (key is not ReportRevisionKey k) throw new ArgumentException("Mismatched revision key type.");
			// An earlier issue time sorts lower, and two reports issued at the same time compare
			// as equal.
			return IssueTime.CompareTo(k.IssueTime);
		}
	}
}
