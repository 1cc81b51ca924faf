/*
 * Builds the report of one earthquake from CENC's list, whose numbers arrive as text. The type
 * sets the title, the revision serial and the accuracy: "reviewed" is the final revision, with
 * serial 2 and accuracy order 10, and any other type is automatic, with serial 1 and order 100.
 * When both the point and the magnitude parse, a hypocentre key groups the report with other
 * sources' reports of the quake. The context names the place from the point, except when raw names
 * are asked for or naming fails; then CENC's own text is kept, with its affix moved into the
 * predicate.
 */
using System;
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.CENC;
using Pellaren.EEW.Report;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx {
	/// <summary>
	/// The report of an earthquake of CENC's list. An automatic determination (自动测定) is
	/// revised by the reviewed one (正式测定), its final revision.
	/// </summary>
	public sealed class CENCEarthquakeRVMGenerator : IContextedGenerator<CENCEarthquake, IRVMGeneratorContext, ReportViewModel> {
		/// <summary>
		/// Whether the report keeps CENC's own place name rather than naming the point.
		/// </summary>
		public bool UseRawLocationName { get; set; }

		public ReportViewModel Generate(CENCEarthquake e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref engineCulture);
			var res = lr.RootMessageStringSet;

			var isReviewed = e.Type == "reviewed";
			var location = CENCHelpers.ExtractLocationAffixes(e.Location, out var affix, engineCulture);
			// The offset is the source zone's offset for e.Time. It yields the UTC time used in
			// the hypocentre key.
			var time = new DateTimeOffset(e.Time, Local.TimeZone.GetUtcOffset(e.Time));
			ReportViewModel vm = new() {
				Title = res.GetStringRequired(isReviewed ? "EarthquakeTitle" : "AutomaticEarthquakeTitle"),
				Source = res.GetStringSetRequired("Sources").GetStringRequired(nameof(CENCEarthquake)),
				Predicate = affix,
				Time = time,
				TimeZone = Local.TimeZone,
				RevisionKey = new ReportRevisionKey(isReviewed),
			};
			vm.GroupKeys.Add(new ReportUnitKey(e.EventId));
			// The feed writes its numbers as text.
			var hasPoint = TryParse(e.Latitude, out var lat) & TryParse(e.Longitude, out var lon);
			// A depth that is missing or unparsable becomes null, both in the hypocentre key and
			// for the depth property.
			float? depth = TryParse(e.Depth, out var d) ? d : null;
			var hasMagnitude = TryParse(e.Magnitude, out var magnitude);
			if (hasPoint && hasMagnitude)
				vm.GroupKeys.Add(new HypocenterGroupKey(lat, lon, time.UtcDateTime, magnitude, depth));
			// With short-circuit order, NameLocationTo runs only for a parsed point with raw names
			// off. If it returns false, the report falls back to CENC's text.
			if (UseRawLocationName || !hasPoint || !ctx.NameLocationTo(vm, lat, lon, Local.Culture, engineCulture)) {
				vm.Location = location;
				vm.LocationSpecificity = CENCHelpers.GetSpecificity(location);
			}
			if (hasMagnitude)
				vm.Properties.Add(new(ReportViewModelPropertyType.Magnitude, res.GetStringRequired("PropertyMagnitude"), magnitude.ToString("F1", engineCulture), ctx.SeverityScheme, magnitude) { AccuracyOrder = isReviewed ? 10 : 100 });
			if (depth is float dv)
				vm.Properties.Add(new(ReportViewModelPropertyType.HypocenterDepth, res.GetStringRequired("PropertyDepth"), string.Format(engineCulture, res.GetStringRequired("PropertyDepthValue"), dv), ctx.SeverityScheme, dv) { AccuracyOrder = isReviewed ? 10 : 100 });
			return vm;
		}

		private static bool TryParse(string s, out float value) =>
			float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

		private sealed record ReportUnitKey(string EventId) : IReportUnitKey;
		private sealed record ReportRevisionKey(bool IsFinalRevision) : IReportRevisionKey {
			public int? Serial => IsFinalRevision ? 2 : 1;
		}
	}
}
