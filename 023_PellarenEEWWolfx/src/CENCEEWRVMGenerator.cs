/*
 * Turns a CENC early-warning message from Wolfx into a report. EEWReports.Create builds the shared
 * report from the origin time, hypocentre name, point, magnitude and depth. This generator then
 * adds the event's unit key and its revision serial. A CSIS intensity in Roman numerals follows
 * only when the message gives one, and the magnitude and depth come last.
 */
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx {
	public sealed class CENCEEWRVMGenerator : IContextedGenerator<CENCEEW, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(CENCEEW e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			ctx ??= EmptyRVMGeneratorContext.Instance;
			using var lr = new LocalizedResource("", ref engineCulture);
			var res = lr.RootMessageStringSet;
			var vm = EEWReports.Create(res, nameof(CENCEEW), ctx, engineCulture, Local.Culture, Local.TimeZone, e.OriginTime, e.HypoCenter, e.Latitude, e.Longitude, e.Magnitude, e.Depth, false);
			// All messages with one EventId form one unit. ReportNum is the revision serial, so
			// message 3 revises message 2.
			vm.GroupKeys.Add(new ReportUnitKey(e.EventId));
			vm.RevisionKey = new ReportRevisionKey(e.ReportNum);
			if (e.MaxIntensity is float intensity)
				vm.Properties.Add(RomanNumerals.CreateRomanIntensityProperty("Intensity:CSIS", res.GetStringRequired("PropertyMaxIntensity"), intensity, engineCulture, ctx.SeverityScheme, 100));
			EEWReports.AddMagnitudeAndDepth(vm, res, ctx, engineCulture, ReportViewModelPropertyType.Magnitude, e.Magnitude, e.Depth);
			return vm;
		}

		private sealed record ReportUnitKey(string EventId) : IReportUnitKey;
		/// <summary>
		/// ReportNum is passed through unchanged as the serial.
		/// </summary>
		private sealed record ReportRevisionKey(int ReportNum) : IReportRevisionKey {
			public int? Serial => ReportNum;
		}
	}
}
