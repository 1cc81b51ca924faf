/*
 * Builds the report view of one CWA Open Data earthquake report. It takes the title, source,
 * Taiwan-time origin time and the end of the valid time, which the polling worker supplies when
 * the feed omits it. The context is asked to name the epicentre first, and the feed's own text is
 * kept when it cannot. The report gets two group keys and a magnitude and depth property, plus a
 * maximum-intensity property when any shaking area is listed.
 */
using System;
using System.Globalization;
using System.Linq;
using Pellaren.Common.Compat;
using Pellaren.EEW.CWA;
using Pellaren.EEW.CWAOpenData.Model;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.CWAOpenData;

public class CWAEarthquakeRVMGenerator : IContextedGenerator<Earthquake, IRVMGeneratorContext, ReportViewModel> {
	public ReportViewModel Generate(Earthquake e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
		ThrowHelper.ThrowIfNull(e);
		// A null context becomes the empty one, so NameLocationTo and SeverityScheme below need no
		// null checks.
		ctx ??= EmptyRVMGeneratorContext.Instance;
		using var lr = new LocalizedResource("", ref engineCulture);
		var res = lr.RootMessageStringSet;
		var info = e.EarthquakeInfo;
		CWAOpenDataUtils.GetCoordinates(info.Epicenter, out var lat, out var lon);
		var vm = new ReportViewModel {
			Title = res.GetStringRequired("EarthquakeTitle"),
			Source = res.GetStringRequired("AuthorityName"),
			Time = info.OriginTime,
			TimeZone = Local.TimeZone,
			InvalidatedTime = e.ValidTime?.EndTime,
		};
		// The feed's text ("花蓮縣政府南方 12.2 公里 (位於花蓮縣近海)") stands in when the context
		// cannot name the epicentre.
		if (!ctx.NameLocationTo(vm, lat, lon, Local.Culture, engineCulture)) {
			vm.Location = info.Epicenter.Location;
			vm.LocationSpecificity = LocationSpecificity.Locality;
		}
		var mag = info.EarthquakeMagnitude;
		// The small-area reports share one number a year, so the origin time tells them apart.
		vm.GroupKeys.Add(new ReportUnitKey(e.EarthquakeNo, info.OriginTime));
		// The hypocentre key is built from the epicentre, the origin time in UTC, the magnitude
		// value and the focal depth.
		vm.GroupKeys.Add(new HypocenterGroupKey(lat, lon, info.OriginTime.UtcDateTime, mag.MagnitudeValue, info.FocalDepth));
		// MaxBy returns null when Intensity or ShakingAreas is null or the array is empty, and
		// then no intensity property is added; among equal intensities the first area listed is
		// taken.
		if (e.Intensity?.ShakingAreas?.MaxBy(a => a.AreaIntensity.KeyIntensity()) is { } area) {
			vm.Properties.Add(new("Intensity:CWASIS", res.GetStringRequired("PropertyMaxIntensity"),
				area.AreaIntensity.ToShortDisplayIntensity() ?? area.AreaIntensity, ctx.SeverityScheme, area.AreaIntensity) { AccuracyOrder = 10 });
		}
		// 芮氏規模 is the local (Richter) magnitude.
		vm.Properties.Add(new(mag.MagnitudeType == "芮氏規模" ? ReportViewModelPropertyType.Magnitude_Local : ReportViewModelPropertyType.Magnitude,
			res.GetStringRequired("PropertyMagnitude"), mag.MagnitudeValue.ToString("F1", engineCulture), ctx.SeverityScheme, mag.MagnitudeValue) { AccuracyOrder = 10 });
		// PropertyDepthValue is a format string with the depth as its only argument, formatted in
		// the engine culture.
		vm.Properties.Add(new(ReportViewModelPropertyType.HypocenterDepth, res.GetStringRequired("PropertyDepth"),
			string.Format(engineCulture, res.GetStringRequired("PropertyDepthValue"), info.FocalDepth), ctx.SeverityScheme, info.FocalDepth) { AccuracyOrder = 10 });
		return vm;
	}

	private sealed record ReportUnitKey(int EarthquakeNo, DateTimeOffset OriginTime) : IReportUnitKey;
}
