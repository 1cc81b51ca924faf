using Pellaren.EEW.Report;

namespace Pellaren.EEW.USGS {
	/// <summary>
	/// Groups the reports of one USGS event (its network and code, such as "us7000abcd"): the
	/// event itself and its ShakeMap contours.
	/// </summary>
	public sealed record USGSEventGroupKey(string EventId) : IReportGroupKey;
}
