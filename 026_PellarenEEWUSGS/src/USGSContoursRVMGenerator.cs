/*
 * Turns a ShakeMap contour collection into a report. The contour kind from
 * USGSHelpers.GetOrInferName keys the report twice: by event id and kind, so each contour file of
 * an event is its own report unit, and by event id alone, the key USGSQuakeMLExtension also adds
 * to QuakeML reports so both group together. The highest level becomes a property only when the
 * kind maps to a property type, so spectral-acceleration contours give a titled report without
 * one.
 */
using System;
using System.Globalization;
using System.Linq;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;
using Pellaren.EEW.USGS.Model;

namespace Pellaren.EEW.USGS;

/// <summary>
/// Makes a report from ShakeMap contours: the highest contour level, placed at the event and
/// grouped with the event's own report.
/// </summary>
public class USGSContoursRVMGenerator : IContextedGenerator<USGSContours, IRVMGeneratorContext, ReportViewModel> {
	private static readonly CultureInfo s_sourceCulture = SharedCultures.Get("en-US");

	public ReportViewModel Generate(USGSContours e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
		ThrowHelper.ThrowIfNull(e);
		ctx ??= EmptyRVMGeneratorContext.Instance;
		using (var lr = new LocalizedResource("", ref engineCulture)) {
			var resRoot = lr.RootMessageStringSet;
			var name = USGSHelpers.GetOrInferName(e);
			var md = e.Metadata;
			ReportViewModel vm = new() {
				Title = resRoot.GetStringRequired("ContoursTitle"),
				Source = resRoot.GetStringRequired("AuthorityName"),
			};
			vm.GroupKeys.Add(new ReportUnitKey(md.EventId, name));
			vm.GroupKeys.Add(new USGSEventGroupKey(md.EventId));
			ctx.NameLocationTo(vm, md.Latitude, md.Longitude, s_sourceCulture, engineCulture);
			// MaxBy gives null for a file with no features, so such a report carries no property.
			var max = e.Features.MaxBy(f => f.Properties.Value)?.Properties;
			if (max != null && USGSHelpers.GetPropertyType(name) is { } type) {
				// MMI levels are shown as Roman numerals; the other kinds use the
				// "PropertyMax"+name and "Property"+name+"Value" strings, and ExtractPropertyValue
				// turns %g into gal for the severity scheme, so a PGA level of 20 %g is rated as
				// 196.133 gal.
				if (type.Name == "Intensity:MMI")
					vm.Properties.Add(RomanNumerals.CreateRomanIntensityProperty(type, resRoot.GetStringRequired("PropertyMaxIntensity"), (float)max.Value, engineCulture, ctx.SeverityScheme, 100));
				else
					vm.Properties.Add(new(type, resRoot.GetStringRequired("PropertyMax" + type.Name), string.Format(engineCulture, resRoot.GetStringRequired("Property" + type.Name + "Value"), max.Value), ctx.SeverityScheme, USGSHelpers.ExtractPropertyValue(max)!) { AccuracyOrder = 100 });
			}
			return vm;
		}
	}

	/// <summary>
	/// Equal event id and name give equal keys; Name is null when the kind cannot be inferred.
	/// </summary>
	private sealed record class ReportUnitKey(string EventId, string? Name) : IReportUnitKey;
}
