/*
 * Turns an EMSC real-time message into a report view model. The model holds the UTC time, unit and
 * hypocentre group keys, a revision key from EMSC's last update time, a location, and magnitude
 * and depth properties. These keys let repeated create and update messages about one event be
 * grouped together and ordered by revision.
 */
using System;
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.EMSC;

public class EMSCRealTimeEventRVMGenerator : IContextedGenerator<EMSCRealTimeAction, IRVMGeneratorContext, ReportViewModel> {
	public ReportViewModel Generate(EMSCRealTimeAction e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
		ThrowHelper.ThrowIfNull(e);
		// A message without an event makes no report.
		if (e.Event is not { } ev) return null!;
		ctx ??= EmptyRVMGeneratorContext.Instance;
		using var lr = new LocalizedResource("", ref engineCulture);
		var resRoot = lr.RootMessageStringSet;
		ReportViewModel vm = new() {
			Title = resRoot.GetStringRequired("Title"),
			Source = resRoot.GetStringRequired("AuthorityName"),
			Time = new DateTimeOffset(DateTime.SpecifyKind(ev.Time, DateTimeKind.Utc)),
			TimeZone = TimeZoneInfo.Utc,
		};
		// Records compare by value, so every message with the same unid gives an equal unit key.
		vm.GroupKeys.Add(new ReportUnitKey(ev.Id));
		vm.RevisionKey = new ReportRevisionKey(ev.LastUpdate);
		// SpecifyKind keeps the ticks and only marks the kind, so the time stays the one EMSC sent
		// in UTC.
		vm.GroupKeys.Add(new HypocenterGroupKey(ev.Latitude, ev.Longitude, DateTime.SpecifyKind(ev.Time, DateTimeKind.Utc), ev.Magnitude, ev.Depth));
		// EMSC names places by their Flinn-Engdahl region, in capitals.
		if (!ctx.NameLocationTo(vm, ev.Latitude, ev.Longitude, CultureInfo.InvariantCulture, engineCulture)) {
			// ToTitleCase leaves words written all in capitals unchanged, so the text is
			// lower-cased first; "SOUTHERN GREECE" becomes "Southern Greece".
			vm.Location = CultureInfo.InvariantCulture.TextInfo.ToTitleCase(ev.FlinnEngdahlRegion.ToLowerInvariant());
			vm.LocationSpecificity = LocationSpecificity.Region;
		}
		// The magnitude is shown with one decimal in the engine culture, and the raw float is
		// passed alongside the text for the severity scheme.
		vm.Properties.Add(new(MagnitudeType(ev.MagnitudeType), string.Format(engineCulture, resRoot.GetStringRequired("PropertyMagnitude"), ev.MagnitudeType), ev.Magnitude.ToString("F1", engineCulture), ctx.SeverityScheme, ev.Magnitude) { AccuracyOrder = 10 });
		vm.Properties.Add(new("HypocenterDepth", resRoot.GetStringRequired("PropertyDepth"), string.Format(engineCulture, resRoot.GetStringRequired("PropertyDepthValue"), ev.Depth), ctx.SeverityScheme, ev.Depth) { AccuracyOrder = 10 });
		return vm;
	}

	/// <summary>
	/// The property type of an EMSC magnitude type (ml, mb, ms, mw, mww...), by its scale.
	/// </summary>
	private static ReportViewModelPropertyType MagnitudeType(string type) => type?.ToLowerInvariant() switch {
		['m', 'l', ..] => ReportViewModelPropertyType.Magnitude_Local,
		['m', 'b', ..] => ReportViewModelPropertyType.Magnitude_BodyWave,
		['m', 's', ..] => ReportViewModelPropertyType.Magnitude_SurfaceWave,
		['m', 'w', ..] => ReportViewModelPropertyType.Magnitude_Moment,
		_ => ReportViewModelPropertyType.Magnitude,
	};

	private sealed record class ReportUnitKey(string Id) : IReportUnitKey;
	/// <summary>
	/// Revisions of one event are ordered by EMSC's last update time.
	/// </summary>
	private sealed record class ReportRevisionKey(DateTime LastUpdate) : IReportRevisionKey {
		/// <summary>
		/// CompareTo throws for any other key type, so this check is its precondition.
		/// </summary>
		public bool IsComparableWith(IReportRevisionKey key) => key is ReportRevisionKey;
		public int CompareTo(IReportRevisionKey? key) {
			if (key is not ReportRevisionKey k) throw new ArgumentException("Mismatched revision key type.");
			// A later LastUpdate sorts as the newer revision.
			return LastUpdate.CompareTo(k.LastUpdate);
		}
	}
}
