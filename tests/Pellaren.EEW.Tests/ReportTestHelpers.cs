/*
 * Builds report view models for tests around one shared reference instant. Each report gets a unit
 * key and a hypocenter group key whose quake time is offset from Origin, and it is issued 30
 * seconds after that quake time.
 */
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Tests;

internal sealed record UnitKey(string Id) : IReportUnitKey;

internal sealed record SerialKey(int Number) : IReportRevisionKey {
	public int? Serial => Number;
}

internal static class Reports {
	public static readonly DateTime Origin = new(2026, 12, 1, 3, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// For example, 60 seconds gives a quake time one minute after Origin and an issue time 90
	/// seconds after Origin. A null serial leaves RevisionKey null.
	/// </summary>
	public static ReportViewModel Make(string unit, double lat, double lon, int secondsAfterOrigin, int? serial = null, DateTimeOffset? invalidated = null) {
		var vm = new ReportViewModel {
			UtcIssueTime = Origin.AddSeconds(secondsAfterOrigin + 30),
			RevisionKey = serial is int s ? new SerialKey(s) : null,
			InvalidatedTime = invalidated,
		};
		vm.GroupKeys.Add(new UnitKey(unit));
		vm.GroupKeys.Add(new HypocenterGroupKey(lat, lon, Origin.AddSeconds(secondsAfterOrigin), 6f, 10f));
		return vm;
	}
}
