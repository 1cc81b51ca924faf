/*
 * Builds the report view of one early warning from the FAN Studio feed. The feed's shock time is
 * given the China Standard Time offset. The title marks a cancelled, final or ongoing warning and
 * is formatted with the update number, and the revision key carries the update number and both
 * flags. A warning that is not cancelled is invalidated a fixed period after the shock, and a
 * cancelled one has no invalidation time. Six sealed subclasses fix the source key, which is the
 * model's type name, and the culture used to name places.
 */
using System;
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.CENC;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.FANStudio {
	/// <summary>
	/// The report of an early warning of the feed. Its revisions are ordered by update number; a
	/// warning stays ongoing for <see cref="OngoingPeriod"/> after the shock unless it is cancelled.
	/// The sources differ only in their name and the culture of their place names.
	/// </summary>
	public abstract class EEWRVMGenerator<T>(string sourceKey, CultureInfo localCulture) : IContextedGenerator<T, IRVMGeneratorContext, ReportViewModel>
		where T : EarlyWarning {
		/// <summary>
		/// For a shock at 10:15:00 +08:00, InvalidatedTime is 10:20:00 +08:00.
		/// </summary>
		public static readonly TimeSpan OngoingPeriod = TimeSpan.FromMinutes(5);

		public ReportViewModel Generate(T e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
			ThrowHelper.ThrowIfNull(e);
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref engineCulture);
			var resRoot = lr.RootMessageStringSet;

			// ShockTime carries no offset, so the feed's fixed +8 hours is attached to it here.
			var time = new DateTimeOffset(e.ShockTime, Local.TimeZoneOffset);
			ReportViewModel vm = new() {
				Title = string.Format(engineCulture, resRoot.GetStringRequired(e.IsCancel ? "EEWCancelledTitle" : e.IsFinal ? "EEWFinalTitle" : "EEWTitle"), e.Updates),
				Source = SharedResources.SourceName(sourceKey, ref engineCulture),
				Time = time,
				TimeZone = Local.TimeZone,
				RevisionKey = new ReportRevisionKey(e.Updates, e.IsCancel, e.IsFinal),
				InvalidatedTime = e.IsCancel ? null : time + OngoingPeriod,
			};
			// The unit key pairs the source key with the feed's id, so equal ids from generators
			// of different types stay apart.
			vm.GroupKeys.Add(new ReportUnitKey(sourceKey, e.Id));
			// The depth may be absent, and the hypocentre key is then built without it; the same
			// value decides below whether a depth property is added.
			var depth = Helpers.GetDepth(e);
			vm.GroupKeys.Add(new HypocenterGroupKey(e.Latitude, e.Longitude, time.UtcDateTime, e.Magnitude, depth));
			// Places are named in the source's own culture first; when the context fails, the
			// feed's place name is used and its specificity comes from CENCHelpers.
			if (!ctx.NameLocationTo(vm, e.Latitude, e.Longitude, localCulture, engineCulture)) {
				vm.Location = e.PlaceName;
				vm.LocationSpecificity = CENCHelpers.GetSpecificity(e.PlaceName);
			}
			// The epicentral intensity property is added only when Helpers finds one for this
			// warning, and it is shown in Roman numerals.
			if (Helpers.GetEpiIntensity(e) is float intensity)
				vm.Properties.Add(RomanNumerals.CreateRomanIntensityProperty("Intensity:CSIS", resRoot.GetStringRequired("PropertyEpiIntensity"), intensity, engineCulture, ctx.SeverityScheme, 100));
			// Warning properties use accuracy order 100, where the earthquake reports use 10.
			vm.Properties.Add(new(ReportViewModelPropertyType.Magnitude, resRoot.GetStringRequired("PropertyMagnitude"), e.Magnitude.ToString("F1", engineCulture), ctx.SeverityScheme, e.Magnitude) { AccuracyOrder = 100 });
			if (depth is float d)
				vm.Properties.Add(new(ReportViewModelPropertyType.HypocenterDepth, resRoot.GetStringRequired("PropertyDepth"), string.Format(engineCulture, resRoot.GetStringRequired("PropertyDepthValue"), d), ctx.SeverityScheme, d) { AccuracyOrder = 100 });
			return vm;
		}

		private sealed record class ReportUnitKey(string Source, string Id) : IReportUnitKey;
		private sealed record class ReportRevisionKey(int Updates, bool IsCancellation, bool IsFinalRevision) : IReportRevisionKey {
			/// <summary>
			/// Serial is the update number, so a later update counts as a later revision.
			/// </summary>
			public int? Serial => Updates;
		}
	}

	public sealed class CEAEEWRVMGenerator() : EEWRVMGenerator<CEAEEW>(nameof(CEAEEW), Local.Culture);
	public sealed class CWAEEWRVMGenerator() : EEWRVMGenerator<CWAEEW>(nameof(CWAEEW), Local.TaiwanCulture);
	public sealed class FujianEEWRVMGenerator() : EEWRVMGenerator<FujianEEW>(nameof(FujianEEW), Local.Culture);
	public sealed class ICLEEWRVMGenerator() : EEWRVMGenerator<ICLEEW>(nameof(ICLEEW), Local.Culture);
	public sealed class ShakeAlertEEWRVMGenerator() : EEWRVMGenerator<ShakeAlertEEW>(nameof(ShakeAlertEEW), Local.UnitedStatesCulture);
	public sealed class SichuanEEWRVMGenerator() : EEWRVMGenerator<SichuanEEW>(nameof(SichuanEEW), Local.Culture);
}
