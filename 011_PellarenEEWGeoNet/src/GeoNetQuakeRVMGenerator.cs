using System.Globalization;
using System.Runtime.CompilerServices;
using Pellaren.Common.Compat;
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.GeoNet {
	public class GeoNetQuakeRVMGenerator : IContextedGenerator<Feature<GeoNetQuake>, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(Feature<GeoNetQuake> e, IRVMGeneratorContext ctx, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e);
			return Generate(e.Properties, e.Geometry as Point, "QuakeTitle", ctx, ref culture);
		}

		/// <summary>
		/// The report of one quake or of one revision of it. All reports of one publicID share a
		/// <see cref="GeoNetPublicIDGroupKey"/>; the hypocentre key groups them with other sources.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static ReportViewModel Generate(GeoNetQuake e, Point? point, string titleKey, IRVMGeneratorContext ctx, ref CultureInfo culture) {
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref culture);
			var res = lr.RootMessageStringSet;
			var vm = new ReportViewModel {
				Title = res.GetStringRequired(titleKey),
				Source = res.GetStringRequired("AuthorityName"),
				Location = e.Locality,
				LocationSpecificity = LocationSpecificity.Locality,
				Time = e.Time,
				TimeZone = Local.TimeZone,
			};
			vm.GroupKeys.Add(new GeoNetPublicIDGroupKey(e.PublicID));
			if (point != null) {
				// GeoNet's locality stays unless the context names the epicentre.
				ctx.NameLocationTo(vm, point.Coordinates.Latitude, point.Coordinates.Longitude, Local.Culture, culture);
				vm.GroupKeys.Add(new HypocenterGroupKey(point.Coordinates.Latitude, point.Coordinates.Longitude, e.Time.UtcDateTime, (float)e.Magnitude, (float)e.Depth));
			}
			vm.Properties.Add(CreateMMIProperty(e.MMI, res.GetStringRequired("PropertyMaxIntensity"), culture, ctx.SeverityScheme));
			vm.Properties.Add(new("Magnitude", res.GetStringRequired("PropertyMagnitude"), e.Magnitude.ToString("F1", culture), ctx.SeverityScheme, e.Magnitude) { AccuracyOrder = 10 });
			vm.Properties.Add(new("HypocenterDepth", res.GetStringRequired("PropertyDepth"), string.Format(culture, res.GetStringRequired("PropertyDepthValue"), e.Depth), ctx.SeverityScheme, e.Depth) { AccuracyOrder = 10 });
			return vm;
		}

		/// <summary>
		/// GeoNet gives -1 for a quake too small for a stable MMI: shown as "-" with no severity.
		/// </summary>
		internal static ReportViewModelProperty CreateMMIProperty(int mmi, string key, CultureInfo culture, ISeverityScheme scheme) => mmi > 0
			? RomanNumerals.CreateRomanIntensityProperty("Intensity:MMI", key, mmi, culture, scheme, 10)
			: new("Intensity:MMI", key, "-", -1f) { AccuracyOrder = 10 };
	}
}
