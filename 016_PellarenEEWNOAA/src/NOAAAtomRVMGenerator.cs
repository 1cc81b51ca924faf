/*
 * Turns a NOAA tsunami Atom event into a ReportViewModel. Generate reads the bulletin and its
 * preliminary seismic information. It fills in the title, source, location, origin time and
 * expiry. It then adds the warning category, magnitude and depth properties, and finally the
 * grouping and revision keys. The nested records supply the unit key (event id plus a normalized
 * WMO id) and the revision key (bulletin number), which tie successive bulletins together.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.NOAA.Model;
using Pellaren.EEW.Report;
using System;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Pellaren.EEW.NOAA {
	public class NOAAAtomRVMGenerator : IContextedGenerator<tsunamiEvent, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(tsunamiEvent e, IRVMGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			// A null context becomes the empty instance, so the calls to it below need no null
			// checks.
			context ??= EmptyRVMGeneratorContext.Instance;
			using var rscope = new LocalizedResource(typeof(NOAAAtomRVMGenerator), ref culture);
			var ts = rscope.RootMessageStringSet;
			var bulletin = e.TWCBulletin;
			var seismicInfo = bulletin.preliminarySeismicInformation;
			var vm = new ReportViewModel {
				Title = ts.GetStringSetRequired("Title").GetString(bulletin.WMOID.Value) ?? bulletin.bulletinName.Trim(),
				Source = ts.GetStringSetRequired("SourceName").GetStringOrDefault(bulletin.WMOCenterID, ""),
			};

			// If the context cannot name the coordinates, the first bulletin location name is used
			// at region specificity.
			if (!context.NameLocationTo(vm, seismicInfo.lat, seismicInfo.@long, Local.Culture, culture)) {
				vm.Location = seismicInfo.locationName[0];
				vm.LocationSpecificity = LocationSpecificity.Region;
			}

			// The hypocenter key is added only when the origin time parses. Depth in miles is
			// converted to kilometres, e.g. 10 miles gives 16.09344.
			if (DateTimeOffset.TryParse(Utils.FixBadDateTimeFormat(seismicInfo.originTime), CultureInfo.InvariantCulture, DateTimeStyles.None, out var otr)) {
				vm.Time = otr;
				vm.TimeZone = TimeZoneInfo.Utc;
				vm.GroupKeys.Add(new HypocenterGroupKey(seismicInfo.lat, seismicInfo.@long, otr.UtcDateTime, seismicInfo.magnitude.Value,
					float.Parse(seismicInfo.depth.Value, CultureInfo.InvariantCulture) * (seismicInfo.depth.unit == "miles" ? 1.609344f : 1))
				);
			}

			// The most severe area decides the category. With no areas, the category defaults to
			// Cancellation.
			var maxseg = bulletin.bulletinAreas.OrderByDescending(
				s => Utils.GetTsunamiWarningSeverity(s.segmentCategory)
			).FirstOrDefault();
			var cat = maxseg?.segmentCategory ?? "Cancellation";

			// Cancellation and Information have no expiry. Other categories expire validTime
			// minutes after issue, e.g. issue 12:00 with 60 gives 13:00.
			if (cat == "Cancellation" || cat == "Information") {
				vm.InvalidatedTime = null;
			}
			else if (DateTimeOffset.TryParse(
				Utils.FixBadDateTimeFormat(bulletin.bulletinIssueTime),
				CultureInfo.InvariantCulture, DateTimeStyles.None, out var dtr
			)) {
				vm.InvalidatedTime = dtr + TimeSpan.FromMinutes(XmlConvert.ToInt32(bulletin.validTime.Value));
			}

			vm.Properties.Add(new ReportViewModelProperty(
				(ReportViewModelPropertyType)"TsunamiWarning:NOAA",
				null,
				ts.GetStringSetRequired("Category").GetString(cat) ?? "",
				Utils.GetTsunamiWarningSeverity(cat)
			));
			// Any magnitude type starting with "Mw" counts as moment magnitude. Unlisted or null
			// types fall back to the generic Magnitude.
			vm.Properties.Add(new ReportViewModelProperty(
				seismicInfo.magnitude.type switch {
					"Ml" => ReportViewModelPropertyType.Magnitude_Local,
					"mb" => ReportViewModelPropertyType.Magnitude_BodyWave,
					"mB" => ReportViewModelPropertyType.Magnitude_BodyWave,
					"Ms" => ReportViewModelPropertyType.Magnitude_SurfaceWave,
					"Mm" => ReportViewModelPropertyType.Magnitude_Mantle,
					_ when seismicInfo.magnitude.type?.StartsWith("Mw", StringComparison.Ordinal) == true => ReportViewModelPropertyType.Magnitude_Moment,
					_ => ReportViewModelPropertyType.Magnitude
				},
				seismicInfo.magnitude.type,
				seismicInfo.magnitude.Value.ToString("F1", culture),
				context.SeverityScheme, seismicInfo.magnitude.Value
			));
			// The text shows miles, but the severity value passed on is in kilometres.
			if (seismicInfo.depth.unit == "miles") {
				vm.Properties.Add(new ReportViewModelProperty(
					ReportViewModelPropertyType.HypocenterDepth,
					ts.GetStringRequired("PropertyDepth"),
					string.Format(culture, ts.GetStringRequired("PropertyDepthValueMiles"), seismicInfo.depth.Value),
					context.SeverityScheme, float.Parse(seismicInfo.depth.Value, CultureInfo.InvariantCulture) * 1.609344f
				));
			}
			else {
				vm.Properties.Add(new ReportViewModelProperty(
					ReportViewModelPropertyType.HypocenterDepth,
					ts.GetStringRequired("PropertyDepth"),
					string.Format(culture, ts.GetStringRequired("PropertyDepthValue"), seismicInfo.depth.Value),
					context.SeverityScheme, float.Parse(seismicInfo.depth.Value, CultureInfo.InvariantCulture)
				));
			}

			// WECA41 and WECA43 share one unit key. Other ids keep only their first four
			// characters.
			vm.GroupKeys.Add(new ReportUnitKey(bulletin.TWCEventID, bulletin.WMOID.Value switch {
				"WEPA41" => "WEAK",
				"WECA41" or "WECA43" => "WECA41",
				_ => bulletin.WMOID.Value[..4],
			}));
			// The bulletin number orders revisions within one unit.
			vm.RevisionKey = new ReportRevisionKey(XmlConvert.ToInt32(bulletin.bulletinNumber));

			return vm;
		}
		sealed record ReportUnitKey(string TWCEventID, string WMOID) : IReportUnitKey {}
		sealed record ReportRevisionKey(int? BulletinNumber) : IReportRevisionKey {
			public int? Serial => BulletinNumber;
		}
	}
}
