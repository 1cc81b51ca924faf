/*
 * Builds a report view model from one BMKG earthquake: title and source from resources, the time
 * in the local offset, an origin-time group key and, when the coordinates parse, a place named by
 * the context and a hypocentre key. The BMKG region text stands in when no place results. Then
 * come the properties: the highest felt intensity above zero, the magnitude and the depth when it
 * parses.
 */
using System;
using System.Globalization;
using System.Linq;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.BMKGOpenData;

public class BMKGEarthquakeRVMGenerator : IContextedGenerator<BMKGEarthquake, IRVMGeneratorContext, ReportViewModel> {
	public ReportViewModel Generate(BMKGEarthquake e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
		ThrowHelper.ThrowIfNull(e);
		ctx ??= EmptyRVMGeneratorContext.Instance;
		using var lr = new LocalizedResource("", ref engineCulture);
		var resRoot = lr.RootMessageStringSet;
		ReportViewModel vm = new() {
			Title = resRoot.GetStringRequired("Title"),
			Source = resRoot.GetStringRequired("AuthorityName"),
			Time = e.DateTime.ToOffset(Local.TimeZoneOffset),
			TimeZone = Local.TimeZone,
		};
		// BMKG gives no event id; the origin time names the event in all three feeds.
		vm.GroupKeys.Add(new ReportUnitKey(e.DateTime.UtcDateTime));
		// Parsed before the coordinates since the hypocentre key takes the depth, or null when it
		// cannot be read.
		bool hasDepth = BMKGHelpers.ExtractDepth(e.Depth, out var depth);
		if (BMKGHelpers.ExtractCoordinates(e.Coordinates, out var lat, out var lon)) {
			ctx.NameLocationTo(vm, lat, lon, Local.Culture, engineCulture);
			vm.GroupKeys.Add(new HypocenterGroupKey(lat, lon, e.DateTime.UtcDateTime, e.Magnitude, hasDepth ? depth : null));
		}
		// Reached when the coordinates did not parse or naming them left no location.
		if (vm.Location is null) {
			vm.Location = e.Region;
			vm.LocationSpecificity = LocationSpecificity.Region;
		}
		// The strongest felt level of any area is the report's intensity.
		if (e.Intensity is { } intensity && BMKGHelpers.ExtractIntensity(intensity).Select(i => i.High.RomanToInteger()).DefaultIfEmpty().Max() is > 0 and var maxIntensity)
			vm.Properties.Add(RomanNumerals.CreateRomanIntensityProperty(
				"Intensity:MMI", resRoot.GetStringRequired("PropertyMaxIntensity"),
				maxIntensity, engineCulture, ctx.SeverityScheme, 100
			));
		vm.Properties.Add(new("Magnitude", resRoot.GetStringRequired("PropertyMagnitude"), e.Magnitude.ToString("F1", engineCulture), ctx.SeverityScheme, e.Magnitude) { AccuracyOrder = 10 });
		if (hasDepth)
			vm.Properties.Add(new("HypocenterDepth", resRoot.GetStringRequired("PropertyDepth"), string.Format(engineCulture, resRoot.GetStringRequired("PropertyDepthValue"), depth), ctx.SeverityScheme, depth) { AccuracyOrder = 10 });
		return vm;
	}

	/// <summary>
	/// Record equality makes reports with the same UTC origin time share this key.
	/// </summary>
	private sealed record class ReportUnitKey(DateTime UtcOriginTime) : IReportUnitKey;
}
