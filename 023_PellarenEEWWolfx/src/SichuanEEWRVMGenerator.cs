using Pellaren.Common;
using Pellaren.EEW;
using Pellaren.EEW.Report;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx {
	public sealed class SichuanEEWRVMGenerator : IContextedGenerator<SichuanEEW, IRVMGeneratorContext, ReportViewModel> {
		/// <summary>
		/// Record equality compares ReportNum, so two keys with the same report number are equal.
		/// </summary>
		private sealed record ReportRevisionKey(int ReportNum) : IReportRevisionKey {
			/// <summary>
			/// Exposes the report number as the serial used to order revisions.
			/// </summary>
			public int? Serial => ReportNum;
		}
	}
}
