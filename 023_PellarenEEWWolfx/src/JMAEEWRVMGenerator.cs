/*
 * Turns a parsed JMA telegram into a report view model directly rather than through EEWReports,
 * since JMA's point, magnitude and depth may each be unknown. The point names the report when the
 * context can, and otherwise JMA's epicentre area name does. A cancellation keeps its keys and
 * location but gets no properties.
 */
using System;
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.JMA;
using Pellaren.EEW.Report;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx {
	/// <summary>
	/// The report of a JMA early warning. Its revisions are ordered by serial; a warning stays
	/// ongoing for <see cref="EEWReports.OngoingPeriod"/> after the shock unless it is cancelled.
	/// Training, reference and test telegrams say so in the predicate.
	/// </summary>
	public sealed class JMAEEWRVMGenerator : IContextedGenerator<JMAEEW, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(JMAEEW e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref engineCulture);
			var res = lr.RootMessageStringSet;

			// Both checks are needed because a training telegram of type 39 parses as Training,
			// not Cancelled: the status code "01" wins in the model's switch.
			var isCancel = e.Type is JMAEEWType.Cancellation || e.Status is JMAEEWStatus.Cancelled or JMAEEWStatus.TrainingCancelled;
			var time = new DateTimeOffset(e.OriginTime, Local.JapanTimeZone.GetUtcOffset(e.OriginTime));
			ReportViewModel vm = new() {
				Title = res.GetStringRequired(e.ForecastType is JMAEEWForecastType.Warning ? "EEWWarningTitle" : "EEWTitle"),
				Source = res.GetStringSetRequired("Sources").GetStringRequired(nameof(JMAEEW)),
				Predicate = res.GetStringSetRequired("JMAStatus").GetString(e.Status.ToString()),
				Time = time,
				TimeZone = Local.JapanTimeZone,
				RevisionKey = new ReportRevisionKey(e.Serial, isCancel, e.Status is JMAEEWStatus.Final),
				InvalidatedTime = isCancel ? null : time + EEWReports.OngoingPeriod,
			};
			vm.GroupKeys.Add(new ReportUnitKey(e.EventId));
			// The hypocentre key needs latitude, longitude and magnitude, while naming by point
			// needs only the first two.
			if (e is { Latitude: float lat, Longitude: float lon }) {
				if (e.Magnitude is float m)
					vm.GroupKeys.Add(new HypocenterGroupKey(lat, lon, time.UtcDateTime, m, e.Depth));
				// Its result is unused; whether a name was set is read from vm.Location next.
				ctx.NameLocationTo(vm, lat, lon, Local.JapanCulture, engineCulture);
			}
			// Unless the point is named, the report takes JMA's name of the epicentre's area.
			if (vm.Location is null) {
				using var names = JMAMessages.AreaEpicenter(Local.JapanCulture);
				vm.Location = names.RootMessageStringSet.GetString(e.HypocenterCode);
				vm.LocationSpecificity = LocationSpecificity.Region;
			}
			if (isCancel) return vm;

			// An unknown intensity shows "-" with severity value -1 and no scheme.
			vm.Properties.Add(e.MaxIntensity is string intensity
				? new("Intensity:JMA", res.GetStringRequired("PropertyMaxIntensity"), intensity, ctx.SeverityScheme, intensity) { AccuracyOrder = 100 }
				: new("Intensity:JMA", res.GetStringRequired("PropertyMaxIntensity"), "-", -1f) { AccuracyOrder = 100 });
			// Magnitude and depth appear only when the telegram gives them.
			if (e.Magnitude is float magnitude)
				vm.Properties.Add(new("Magnitude:JMA", res.GetStringRequired("PropertyMagnitude"), magnitude.ToString("F1", engineCulture), ctx.SeverityScheme, magnitude) { AccuracyOrder = 100 });
			if (e.Depth is int depth)
				vm.Properties.Add(new(ReportViewModelPropertyType.HypocenterDepth, res.GetStringRequired("PropertyDepth"), string.Format(engineCulture, res.GetStringRequired("PropertyDepthValue"), depth), ctx.SeverityScheme, depth) { AccuracyOrder = 100 });
			return vm;
		}

		private sealed record ReportUnitKey(string EventId) : IReportUnitKey;
		/// <summary>
		/// Serial is null when the NCN field's last two characters are not a serial, such as "//".
		/// </summary>
		private sealed record ReportRevisionKey(int? Serial, bool IsCancellation, bool IsFinalRevision) : IReportRevisionKey;
	}
}
