/*
 * Builds the report view of one earthquake report from the FAN Studio feed. The place name is
 * split into a location and a bracketed affix, and the affix becomes the predicate. The location
 * is used only when the context cannot name the epicentre, and its specificity is read from the
 * stripped text. Revisions are keyed by the virtual GetRevisionKey, which returns null here and is
 * overridden only for CENC. Magnitude is always added, and depth only when the feed gives one.
 * Unlike the warnings, these reports get no invalidation time.
 */
using System;
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.CENC;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.FANStudio {
	/// <summary>
	/// The report of an earthquake report of the feed. The sources differ only in their name, the
	/// culture of their place names and, for CENC, in how their revisions are ordered.
	/// </summary>
	public abstract class EarthquakeRVMGenerator<T>(string sourceKey, CultureInfo localCulture) : IContextedGenerator<T, IRVMGeneratorContext, ReportViewModel>
		where T : GeneralEarthquake {
		public ReportViewModel Generate(T e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
			ThrowHelper.ThrowIfNull(e);
			// A null context becomes the empty one, so later calls need no null checks.
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref engineCulture);
			var resRoot = lr.RootMessageStringSet;

			// Place names are read as CENC writes them: a bracketed affix qualifies the event.
			string location = CENCHelpers.ExtractLocationAffixes(e.PlaceName, out var affix, engineCulture);
			var time = new DateTimeOffset(e.ShockTime, Local.TimeZoneOffset);
			ReportViewModel vm = new() {
				Title = resRoot.GetStringRequired("EarthquakeTitle"),
				Source = SharedResources.SourceName(sourceKey, ref engineCulture),
				Predicate = affix,
				Time = time,
				TimeZone = Local.TimeZone,
				RevisionKey = GetRevisionKey(e),
			};
			// The source key is paired with the feed's id, so reports of one event from one source
			// fall into one group.
			vm.GroupKeys.Add(new ReportUnitKey(sourceKey, e.Id));
			// Depth may be null, and the hypocentre key is then built without it.
			vm.GroupKeys.Add(new HypocenterGroupKey(e.Latitude, e.Longitude, time.UtcDateTime, e.Magnitude, e.Depth));
			if (!ctx.NameLocationTo(vm, e.Latitude, e.Longitude, localCulture, engineCulture)) {
				vm.Location = location;
				vm.LocationSpecificity = CENCHelpers.GetSpecificity(location);
			}
			// The magnitude is shown with one decimal in the engine culture, and its raw value is
			// the severity value.
			vm.Properties.Add(new(ReportViewModelPropertyType.Magnitude, resRoot.GetStringRequired("PropertyMagnitude"), e.Magnitude.ToString("F1", engineCulture), ctx.SeverityScheme, e.Magnitude) { AccuracyOrder = 10 });
			if (e.Depth is float depth)
				vm.Properties.Add(new(ReportViewModelPropertyType.HypocenterDepth, resRoot.GetStringRequired("PropertyDepth"), string.Format(engineCulture, resRoot.GetStringRequired("PropertyDepthValue"), depth), ctx.SeverityScheme, depth) { AccuracyOrder = 10 });
			return vm;
		}

		/// <summary>
		/// Without a key, the revisions of one report are ordered by the time they came.
		/// </summary>
		protected virtual IReportRevisionKey? GetRevisionKey(T e) => null;

		/// <summary>
		/// Records compare by value, so two reports with equal source key and id give equal unit
		/// keys.
		/// </summary>
		private sealed record class ReportUnitKey(string Source, string Id) : IReportUnitKey;
	}

	/// <summary>
	/// Each of these eleven generators differs only in its model type, whose name is the source
	/// key, and in its place-name culture.
	/// </summary>
	public sealed class BeijingEarthquakeRVMGenerator() : EarthquakeRVMGenerator<BeijingEarthquake>(nameof(BeijingEarthquake), Local.Culture);
	public sealed class BCSFEarthquakeRVMGenerator() : EarthquakeRVMGenerator<BCSFEarthquake>(nameof(BCSFEarthquake), Local.Culture);
	public sealed class EMSCEarthquakeRVMGenerator() : EarthquakeRVMGenerator<EMSCEarthquake>(nameof(EMSCEarthquake), Local.Culture);
	public sealed class FSSNEarthquakeRVMGenerator() : EarthquakeRVMGenerator<FSSNEarthquake>(nameof(FSSNEarthquake), Local.Culture);
	public sealed class GFZEarthquakeRVMGenerator() : EarthquakeRVMGenerator<GFZEarthquake>(nameof(GFZEarthquake), Local.Culture);
	public sealed class GuangxiEarthquakeRVMGenerator() : EarthquakeRVMGenerator<GuangxiEarthquake>(nameof(GuangxiEarthquake), Local.Culture);
	public sealed class HKOEarthquakeRVMGenerator() : EarthquakeRVMGenerator<HKOEarthquake>(nameof(HKOEarthquake), Local.HongKongCulture);
	public sealed class KMAEarthquakeRVMGenerator() : EarthquakeRVMGenerator<KMAEarthquake>(nameof(KMAEarthquake), Local.SouthKoreaCulture);
	public sealed class NingxiaEarthquakeRVMGenerator() : EarthquakeRVMGenerator<NingxiaEarthquake>(nameof(NingxiaEarthquake), Local.Culture);
	public sealed class ShanxiEarthquakeRVMGenerator() : EarthquakeRVMGenerator<ShanxiEarthquake>(nameof(ShanxiEarthquake), Local.Culture);
	public sealed class USPEarthquakeRVMGenerator() : EarthquakeRVMGenerator<USPEarthquake>(nameof(USPEarthquake), Local.Culture);

	/// <summary>
	/// An automatic report ("[自动测定]") is replaced by the official one ("[正式测定]"), the last.
	/// </summary>
	public sealed class CENCEarthquakeRVMGenerator() : EarthquakeRVMGenerator<CENCEarthquake>(nameof(CENCEarthquake), Local.Culture) {
		/// <summary>
		/// Only the exact text "[正式测定]" counts as official; any other value, null included, gives
		/// the automatic key.
		/// </summary>
		protected override IReportRevisionKey? GetRevisionKey(CENCEarthquake e) => new ReportRevisionKey(e.InfoTypeName == "[正式测定]");

		private sealed record class ReportRevisionKey(bool IsOfficial) : IReportRevisionKey {
			/// <summary>
			/// An automatic report has serial 0 and the official one serial 1. So an automatic
			/// report followed by the official one orders 0 then 1, and the official one also marks
			/// itself as the final revision.
			/// </summary>
			public int? Serial => IsOfficial ? 1 : 0;
			public bool IsFinalRevision => IsOfficial;
		}
	}
}
