/*
 * Turns one deserialized earthquake record into a ReportViewModel. Title and source come from
 * localized resources, and the event time is read at UTC+8. It adds maximum intensity, magnitude
 * and, when present, depth as properties. Two group keys are attached, one by earthquake id and
 * one by hypocenter values, plus a revision key that compares by update time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Pellaren.Common;
using Pellaren.Common.Compat;
using Pellaren.EEW.CENC;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.NowQuakeCENCInt;

public class NowQuakeCENCIntDataRVMGenerator : IContextedGenerator<Model.WsData, IRVMGeneratorContext, ReportViewModel> {
	public ReportViewModel Generate(Model.WsData e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
		ThrowHelper.ThrowIfNull(e);
		// A null context is replaced by the empty context, so the calls on ctx below need no null
		// checks.
		ctx ??= EmptyRVMGeneratorContext.Instance;
		using (var lr = new LocalizedResource("", ref engineCulture)) {
			var resRoot = lr.RootMessageStringSet;

			// The affix becomes the predicate, while the extracted location is used only if naming
			// from coordinates leaves Location null.
			string location = CENCHelpers.ExtractLocationAffixes(e.Hypocenter, out var affix, engineCulture);
			ReportViewModel vm = new() {
				Title = resRoot.GetStringRequired("Title"),
				Source = resRoot.GetStringRequired("AuthorityName"),
				Predicate = affix,
				Time = new(e.HappenTime, Local.TimeZoneOffset),
				TimeZone = Local.TimeZone,
			};
			vm.GroupKeys.Add(new ReportUnitKey(e.EarthquakeId));
			vm.RevisionKey = new ReportRevisionKey(e.UpdateTime);
			ctx.NameLocationTo(vm, e.Latitude, e.Longitude, Local.Culture, engineCulture);
			// The hypocenter key takes the time in UTC, so 12:00 at UTC+8 becomes 04:00.
			vm.GroupKeys.Add(new HypocenterGroupKey(
				e.Latitude, e.Longitude, TimeZoneInfo.ConvertTimeToUtc(e.HappenTime, vm.TimeZone), e.Magnitude, e.Depth
			));
			// A dash with value -1 is shown when no maximum intensity is given, or when it is 0
			// and no stations are listed; a 0 with stations still gets a Roman numeral.
			if (e.MaxIntensity is not float maxIntensity || maxIntensity == 0 && e.Stations is not { Count: > 0 })
				vm.Properties.Add(new("Intensity:CSIS", resRoot.GetStringRequired("PropertyMaxIntensity"), "-", -1f) { AccuracyOrder = 100 });
			else
				vm.Properties.Add(RomanNumerals.CreateRomanIntensityProperty(
					"Intensity:CSIS", resRoot.GetStringRequired("PropertyMaxIntensity"),
					maxIntensity, engineCulture, ctx.SeverityScheme, 10
				));
			vm.Properties.Add(new("Magnitude:SurfaceWave", resRoot.GetStringRequired("PropertyMagnitude"), e.Magnitude.ToString("F1", engineCulture), ctx.SeverityScheme, e.Magnitude) { AccuracyOrder = 10 });
			if (vm.Location is null) {
				vm.Location = location;
				vm.LocationSpecificity = CENCHelpers.GetSpecificity(location);
			}
			if (e.Depth.HasValue)
				vm.Properties.Add(new("HypocenterDepth", resRoot.GetStringRequired("PropertyDepth"), string.Format(engineCulture, resRoot.GetStringRequired("PropertyDepthValue"), e.Depth.Value), ctx.SeverityScheme, e.Depth.Value) { AccuracyOrder = 10 });
			return vm;
		}
	}

	private sealed record class ReportUnitKey(string EarthquakeId) : IReportUnitKey;
	private sealed record class ReportRevisionKey(DateTime UpdateTime) : IReportRevisionKey {
		public bool IsComparableWith(IReportRevisionKey key) => key is ReportRevisionKey;
		/// <summary>
		/// Comparing with any other key type throws, so IsComparableWith is checked first.
		/// </summary>
		public int CompareTo(IReportRevisionKey? key) {
			if (key is not ReportRevisionKey k) throw new ArgumentException("Mismatched revision key type.");
			return UpdateTime.CompareTo(k.UpdateTime);
		}
	}
}
