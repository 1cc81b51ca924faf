namespace Pellaren.EEW.Report.CWASIE {
	/// <summary>
	/// A report that a <see cref="CWA.CWAClient"/> reads.
	/// </summary>
	public interface IReport;

	public delegate void ReportReceivedEventHandler(object sender, IReport report);
}
