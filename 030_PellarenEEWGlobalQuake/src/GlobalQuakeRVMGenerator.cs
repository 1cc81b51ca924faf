using Pellaren.EEW.Report;

namespace Pellaren.EEW.GlobalQuake;

/// <summary>
/// The report view model generator implementation for GlobalQuake IEWS.
/// </summary>
public sealed class GlobalQuakeRVMGenerator : IContextedGenerator<GlobalQuakeReport, IRVMGeneratorContext, ReportViewModel> {
	/// <summary>
	/// Keys a report revision by the server's revision number.
	/// </summary>
	private sealed record ReportRevisionKey(
		int RevisionId
	) : IReportRevisionKey {
		public int? Serial => RevisionId;
		/// <summary>
		/// The revision number -1 marks a cancelled report rather than a real revision.
		/// </summary>
		public bool IsCancellation => RevisionId == -1;
	}
}
