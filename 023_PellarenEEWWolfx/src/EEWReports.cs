using System;
using System.Globalization;
using Pellaren.EEW.CENC;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Wolfx;

/// <summary>
/// What the reports of the Chinese-language warnings (mainland and Taiwan) share: a warning stays
/// ongoing for <see cref="OngoingPeriod"/> after the shock unless it is cancelled, is named by its
/// point or else by the source's place name, and shows its magnitude and depth after the source's
/// own properties.
/// </summary>
internal static class EEWReports {
	public static readonly TimeSpan OngoingPeriod = TimeSpan.FromMinutes(5);

	public static ReportViewModel Create(
		IMessageStringSet res, string sourceKey, IRVMGeneratorContext ctx, CultureInfo engineCulture,
		CultureInfo localCulture, TimeZoneInfo zone, DateTime originTime, string hypocenter,
		float latitude, float longitude, float magnitude, float? depth, bool isCancel
	) {
		var time = new DateTimeOffset(originTime, zone.GetUtcOffset(originTime));
		var location = CENCHelpers.ExtractLocationAffixes(hypocenter, out var affix, engineCulture);
		ReportViewModel vm = new() {
			Title = res.GetStringRequired("EEWTitle"),
			Source = res.GetStringSetRequired("Sources").GetStringRequired(sourceKey),
			Predicate = affix,
			Time = time,
			TimeZone = zone,
			InvalidatedTime = isCancel ? null : time + OngoingPeriod,
		};
		vm.GroupKeys.Add(new HypocenterGroupKey(latitude, longitude, time.UtcDateTime, magnitude, depth));
		if (!ctx.NameLocationTo(vm, latitude, longitude, localCulture, engineCulture)) {
			vm.Location = location;
			vm.LocationSpecificity = CENCHelpers.GetSpecificity(location);
		}
		return vm;
	}

	public static void AddMagnitudeAndDepth(ReportViewModel vm, IMessageStringSet res, IRVMGeneratorContext ctx, CultureInfo engineCulture, ReportViewModelPropertyType magnitudeType, float magnitude, float? depth) {
		vm.Properties.Add(new(magnitudeType, res.GetStringRequired("PropertyMagnitude"), magnitude.ToString("F1", engineCulture), ctx.SeverityScheme, magnitude) { AccuracyOrder = 100 });
		if (depth is float d)
			vm.Properties.Add(new(ReportViewModelPropertyType.HypocenterDepth, res.GetStringRequired("PropertyDepth"), string.Format(engineCulture, res.GetStringRequired("PropertyDepthValue"), d), ctx.SeverityScheme, d) { AccuracyOrder = 100 });
	}
}
