/*
 * Converts a SichuanEEW warning into a ReportViewModel. The shared EEWReports helper builds the
 * base report; the event-id prefix then groups reports, the report number becomes the revision
 * key, and intensity, magnitude and depth are added as properties.
 */
using System.Globalization;
using Pellaren.Common;
using Pellaren.Common.Compat;
using Pellaren.EEW;
using Pellaren.EEW.Report;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx {
	public sealed class SichuanEEWRVMGenerator : IContextedGenerator<SichuanEEW, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(SichuanEEW e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			ctx ??= EmptyRVMGeneratorContext.Instance;
			// engineCulture is passed by ref and may be changed here, and the later calls then use
			// that culture.
			using var lr = new LocalizedResource("", ref engineCulture);
			var res = lr.RootMessageStringSet;
			var vm = EEWReports.Create(res, nameof(SichuanEEW), ctx, engineCulture, Local.Culture, Local.TimeZone, e.OriginTime, e.HypoCenter, e.Latitude, e.Longitude, e.Magnitude, e.Depth, false);
			// The reports of one event share the event id before its "_".
			vm.GroupKeys.Add(new ReportUnitKey(e.EventId.Split('_')[0]));
			vm.RevisionKey = new ReportRevisionKey(e.ReportNum);
			// Max intensity is optional; when it is null, no intensity property is added.
			if (e.MaxIntensity is float intensity)
				vm.Properties.Add(RomanNumerals.CreateRomanIntensityProperty("Intensity:CSIS", res.GetStringRequired("PropertyMaxIntensity"), intensity, engineCulture, ctx.SeverityScheme, 100));
			EEWReports.AddMagnitudeAndDepth(vm, res, ctx, engineCulture, ReportViewModelPropertyType.Magnitude, e.Magnitude, e.Depth);
			return vm;
		}

		/// <summary>
		/// Records compare by value, so ids "123_1" and "123_2" both give key "123" and fall into
		/// one group.
		/// </summary>
		private sealed record ReportUnitKey(string EventId) : IReportUnitKey;
		private sealed record ReportRevisionKey(int ReportNum) : IReportRevisionKey {
			public int? Serial => ReportNum;
		}
	}
}
