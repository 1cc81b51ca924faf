/*
 * Builds a ReportViewModel from a GlobalQuakeReport. A revision id of -1 marks a cancellation,
 * which picks the cancelled title and gives the revision key a null serial. The report is grouped
 * both by its id and by its hypocenter. The location comes from the context, or falls back to
 * formatted coordinates. Magnitude, depth and, when present, quality are added as properties.
 */
using System;
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.GlobalQuake;

/// <summary>
/// The report view model generator implementation for GlobalQuake IEWS.
/// </summary>
public sealed class GlobalQuakeRVMGenerator : IContextedGenerator<GlobalQuakeReport, IRVMGeneratorContext, ReportViewModel> {
	/// <summary>
	/// A null e throws, while a null ctx falls back to the empty context. engineCulture is passed
	/// by ref to LocalizedResource, and whatever culture it leaves there formats every string
	/// below.
	/// </summary>
	public ReportViewModel Generate(GlobalQuakeReport e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
		ThrowHelper.ThrowIfNull(e);
		ctx ??= EmptyRVMGeneratorContext.Instance;
		using var lr = new LocalizedResource("", ref engineCulture);
		var resRoot = lr.RootMessageStringSet;
		// The origin time is forced to UTC whatever its Kind, so the DateTimeOffset gets a zero
		// offset that matches the UTC time zone.
		var originTime = DateTime.SpecifyKind(e.OriginTime, DateTimeKind.Utc);
		ReportViewModel vm = new() {
			Title = resRoot.GetStringRequired(e.RevisionId == -1 ? "TitleCancelled" : "Title"),
			Source = resRoot.GetStringRequired("AuthorityName"),
			Time = new DateTimeOffset(originTime),
			TimeZone = TimeZoneInfo.Utc,
			RevisionKey = new ReportRevisionKey(e.RevisionId),
		};
		vm.GroupKeys.Add(new ReportUnitKey(e.Id));
		// This key lets reports describing the same hypocenter be grouped even when their ids
		// differ.
		vm.GroupKeys.Add(new HypocenterGroupKey(e.Latitude, e.Longitude, originTime, e.Magnitude, e.Depth));
		// Without a place name the point is given by its coordinates.
		if (!ctx.NameLocationTo(vm, e.Latitude, e.Longitude, CultureInfo.InvariantCulture, engineCulture)) {
			// The localized pattern receives latitude then longitude, so it must use exactly two
			// placeholders in that order.
			vm.Location = string.Format(engineCulture, resRoot.GetStringRequired("LocationCoordinates"), e.Latitude, e.Longitude);
			vm.LocationSpecificity = LocationSpecificity.Region;
		}
		// "F1" rounds to one decimal, so 6.04 shows as "6.0". The raw magnitude still goes to the
		// severity scheme.
		vm.Properties.Add(new("Magnitude", resRoot.GetStringRequired("PropertyMagnitude"), e.Magnitude.ToString("F1", engineCulture), ctx.SeverityScheme, e.Magnitude) { AccuracyOrder = 10 });
		vm.Properties.Add(new("HypocenterDepth", resRoot.GetStringRequired("PropertyDepth"), string.Format(engineCulture, resRoot.GetStringRequired("PropertyDepthValue"), e.Depth), ctx.SeverityScheme, e.Depth) { AccuracyOrder = 10 });
		if (e.Quality is { } quality)
			vm.Properties.Add(new("Quality", resRoot.GetStringRequired("PropertyQuality"), quality.QualityLevel.ToString(engineCulture), -1));
		return vm;
	}

	private sealed record ReportUnitKey(string Id) : IReportUnitKey;
	private sealed record ReportRevisionKey(
		int RevisionId
	) : IReportRevisionKey {
		/// <summary>
		/// A cancellation has no serial, so it is ordered after the revisions by its issue time.
		/// </summary>
		public int? Serial => IsCancellation ? null : RevisionId;
		/// <summary>
		/// With -1 as the cancellation marker, Serial becomes null.
		/// </summary>
		public bool IsCancellation => RevisionId == -1;
	}
}
