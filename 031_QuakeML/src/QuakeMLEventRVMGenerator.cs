using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;
using QuakeML;

namespace Pellaren.EEW.QuakeML;

/// <summary>
/// Makes a report from a QuakeML event: its preferred origin and magnitude (else the first ones),
/// its name, and then what each added extension adds.
/// </summary>
public class QuakeMLEventRVMGenerator : IContextedGenerator<Event, IRVMGeneratorContext, ReportViewModel> {
	/// <summary>
	/// QuakeML event names are written in English.
	/// </summary>
	private static readonly CultureInfo s_sourceCulture = SharedCultures.Get("en");
	private readonly List<IExtension> _extensions = [];

	public void AddExtension(IExtension extension) => _extensions.Add(extension);

	public ReportViewModel Generate(Event e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
		ThrowHelper.ThrowIfNull(e);
		ctx ??= EmptyRVMGeneratorContext.Instance;
		using (var lr = new LocalizedResource("", ref engineCulture)) {
			var resRoot = lr.RootMessageStringSet;
			var origin = e.origin?.FirstOrDefault(o => o.publicID == e.preferredOriginID) ?? e.origin?.FirstOrDefault();
			var magnitude = e.magnitude?.FirstOrDefault(m => m.publicID == e.preferredMagnitudeID) ?? e.magnitude?.FirstOrDefault();
			ReportViewModel vm = new() {
				Title = resRoot.GetStringRequired("Title"),
				Source = e.creationInfo?.agencyID,
			};
			vm.GroupKeys.Add(new ReportUnitKey(e.publicID));
			if (magnitude != null) {
				var mag = (float)magnitude.mag.value;
				vm.Properties.Add(new(GetMagnitudeType(magnitude.type), resRoot.GetStringRequired("PropertyMagnitude"), mag.ToString("F1", engineCulture), ctx.SeverityScheme, mag) { AccuracyOrder = 10 });
			}
			if (origin != null) {
				var utcTime = DateTime.SpecifyKind(origin.time.value, DateTimeKind.Utc);
				vm.Time = new DateTimeOffset(utcTime);
				// QuakeML depths are in metres.
				float? depth = origin.depth == null ? null : (float)(origin.depth.value / 1000);
				ctx.NameLocationTo(vm, origin.latitude.value, origin.longitude.value, s_sourceCulture, engineCulture);
				vm.GroupKeys.Add(new HypocenterGroupKey(origin.latitude.value, origin.longitude.value, utcTime, (float)(magnitude?.mag.value ?? double.NaN), depth));
				if (depth is float d)
					vm.Properties.Add(new(ReportViewModelPropertyType.HypocenterDepth, resRoot.GetStringRequired("PropertyDepth"), string.Format(engineCulture, resRoot.GetStringRequired("PropertyDepthValue"), d), ctx.SeverityScheme, d) { AccuracyOrder = 10 });
			}
			// The event's own name is the fallback when the context did not name the place.
			if (vm.Location is null) {
				var name = e.description?.FirstOrDefault(i => i.typeSpecified && i.type == EventDescriptionType.earthquakename)
					?? e.description?.FirstOrDefault(i => i.typeSpecified && i.type == EventDescriptionType.regionname);
				if (name != null) {
					vm.Location = name.text;
					vm.LocationSpecificity = name.type == EventDescriptionType.earthquakename ? LocationSpecificity.Locality : LocationSpecificity.Region;
				}
			}
			foreach (var extension in _extensions)
				extension.Extend(e, vm, ctx, engineCulture);
			return vm;
		}
	}

	/// <summary>
	/// The property type of a magnitude type as agencies write it (Mw, Mww, mb, Ms_20, ML...).
	/// </summary>
	private static ReportViewModelPropertyType GetMagnitudeType(string? type) {
		var t = type?.ToLowerInvariant() ?? "";
		if (t.StartsWith("mw", StringComparison.Ordinal)) return ReportViewModelPropertyType.Magnitude_Moment;
		if (t.StartsWith("mb", StringComparison.Ordinal)) return ReportViewModelPropertyType.Magnitude_BodyWave;
		if (t.StartsWith("ms", StringComparison.Ordinal)) return ReportViewModelPropertyType.Magnitude_SurfaceWave;
		if (t.StartsWith("ml", StringComparison.Ordinal)) return ReportViewModelPropertyType.Magnitude_Local;
		return ReportViewModelPropertyType.Magnitude;
	}

	private sealed record class ReportUnitKey(string PublicID) : IReportUnitKey;
}
