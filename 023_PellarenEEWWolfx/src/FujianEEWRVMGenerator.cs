/*
 * Turns a Fujian early warning into a report view model in mainland China time and culture. The
 * feed has no depth or cancellation, so Create gets null and false: every report stays ongoing for
 * five minutes and shows its magnitude only.
 */
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx {
	public sealed class FujianEEWRVMGenerator : IContextedGenerator<FujianEEW, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(FujianEEW e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref engineCulture);
			var res = lr.RootMessageStringSet;
			var vm = EEWReports.Create(res, nameof(FujianEEW), ctx, engineCulture, Local.Culture, Local.TimeZone, e.OriginTime, e.HypoCenter, e.Latitude, e.Longitude, e.Magnitude, null, false);
			// The reports of one event share the event id before its "_".
			vm.GroupKeys.Add(new ReportUnitKey(e.EventId.Split('_')[0]));
			// IsFinal marks the event's last report within the revision key.
			vm.RevisionKey = new ReportRevisionKey(e.ReportNum, e.IsFinal);
			EEWReports.AddMagnitudeAndDepth(vm, res, ctx, engineCulture, ReportViewModelPropertyType.Magnitude, e.Magnitude, null);
			return vm;
		}

		private sealed record ReportUnitKey(string EventId) : IReportUnitKey;
		private sealed record ReportRevisionKey(int ReportNum, bool IsFinalRevision) : IReportRevisionKey {
			public int? Serial => ReportNum;
		}
	}
}
