using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Pellaren.Common.Compat;
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.GeoNet {
	/// <summary>
	/// The peak motions the stations recorded for one quake. The data carries neither origin time
	/// nor place name, so the report is joined to its quake by publicID, and has a location only
	/// when the context names the epicentre; with no text of the source's to keep, it is named in
	/// every language.
	/// </summary>
	public class GeoNetStrongRVMGenerator : IContextedGenerator<GeoNetStrong, IRVMGeneratorContext, ReportViewModel> {
		/// <summary>
		/// GeoNet gives accelerations in %g; reports give them in gal (cm/s²).
		/// </summary>
		public const double GalPerPercentG = 9.80665;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReportViewModel Generate(GeoNetStrong e, IRVMGeneratorContext ctx, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e);
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref culture);
			var res = lr.RootMessageStringSet;
			var m = e.Metadata;
			var vm = new ReportViewModel {
				Title = res.GetStringRequired("StrongTitle"),
				Source = res.GetStringRequired("AuthorityName"),
				TimeZone = Local.TimeZone,
			};
			vm.GroupKeys.Add(new GeoNetPublicIDGroupKey(m.EventID));
			ctx.NameLocationTo(vm, m.Latitude, m.Longitude, CultureInfo.InvariantCulture, culture);
			var stations = e.Features.Select(f => f.Properties).ToList();
			if (stations.Count > 0) {
				vm.Properties.Add(GeoNetQuakeRVMGenerator.CreateMMIProperty(stations.Max(s => s.MMI), res.GetStringRequired("PropertyMaxIntensity"), culture, ctx.SeverityScheme));
				var pga = stations.Max(s => s.PGA_H) * GalPerPercentG;
				vm.Properties.Add(new("PGA", res.GetStringRequired("PropertyPGA"), string.Format(culture, res.GetStringRequired("PropertyPGAValue"), pga), ctx.SeverityScheme, pga) { AccuracyOrder = 10 });
				var pgv = stations.Max(s => s.PGV_H);
				vm.Properties.Add(new("PGV", res.GetStringRequired("PropertyPGV"), string.Format(culture, res.GetStringRequired("PropertyPGVValue"), pgv), ctx.SeverityScheme, pgv) { AccuracyOrder = 10 });
			}
			vm.Properties.Add(new("Magnitude", res.GetStringRequired("PropertyMagnitude"), m.Magnitude.ToString("F1", culture), ctx.SeverityScheme, m.Magnitude) { AccuracyOrder = 10 });
			vm.Properties.Add(new("HypocenterDepth", res.GetStringRequired("PropertyDepth"), string.Format(culture, res.GetStringRequired("PropertyDepthValue"), m.Depth), ctx.SeverityScheme, m.Depth) { AccuracyOrder = 10 });
			return vm;
		}
	}
}
