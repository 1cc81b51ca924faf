/*
 * Turns a CWA early warning into a report view model. EEWReports.Create builds the shared title,
 * time, location and ongoing period in Taiwan culture and time zone. The report then gains its id
 * key, revision key, CWA intensity, local magnitude and depth.
 */
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx {
	public sealed class CWAEEWRVMGenerator : IContextedGenerator<CWAEEW, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(CWAEEW e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			// A null context becomes the empty one, so SeverityScheme and location naming below
			// need no null checks.
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref engineCulture);
			var res = lr.RootMessageStringSet;
			var vm = EEWReports.Create(res, nameof(CWAEEW), ctx, engineCulture, Local.TaiwanCulture, Local.TaiwanTimeZone, e.OriginTime, e.HypoCenter, e.Latitude, e.Longitude, e.Magnitude, e.Depth, e.IsCancellation);
			vm.GroupKeys.Add(new ReportUnitKey(e.Id));
			// Records compare by value, so report 3 and a cancelled report 3 make different
			// revision keys.
			vm.RevisionKey = new ReportRevisionKey(e.ReportNum, e.IsCancellation);
			// The intensity is on the CWA scale, written as the scale writes it ("4", "5弱").
			vm.Properties.Add(new("Intensity:CWASIS", res.GetStringRequired("PropertyMaxIntensity"), e.MaxIntensity, ctx.SeverityScheme, e.MaxIntensity) { AccuracyOrder = 100 });
			// The model's depth is never null, so the depth property is always added after the
			// magnitude.
			EEWReports.AddMagnitudeAndDepth(vm, res, ctx, engineCulture, ReportViewModelPropertyType.Magnitude_Local, e.Magnitude, e.Depth);
			return vm;
		}

		private sealed record ReportUnitKey(long Id) : IReportUnitKey;
		private sealed record ReportRevisionKey(int ReportNum, bool IsCancellation) : IReportRevisionKey {
			public int? Serial => ReportNum;
		}
	}
}
