/*
 * Tests OngoingReportManager, which holds reports until their InvalidatedTime and raises Changed
 * with Add and Remove. A handler subscribed later gets Existing for each report already held.
 * Expiry happens inside RunAsync, so only the first test runs it; the second uses Report and
 * Changed alone.
 */
using Pellaren.EEW.Core;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

public class OngoingReportManagerTests {
	[Fact]
	public async Task AReportIsAddedAndExpiresAtItsInvalidatedTime() {
		using var manager = new OngoingReportManager();
		var events = new List<(ReportViewModel, CollectionChangeAction)>();
		var expired = new TaskCompletionSource();
		manager.Changed += (r, a) => {
			lock (events) events.Add((r, a));
			if (a == CollectionChangeAction.Remove) expired.TrySetResult();
		};
		using var cts = new CancellationTokenSource();
		var run = manager.RunAsync(cts.Token);

		// Expires 1.5 seconds from now, well inside the 10-second wait.
		var report = Reports.Make("a", 35, 139, 0, invalidated: DateTimeOffset.UtcNow.AddSeconds(1.5));
		manager.Report(report);
		await expired.Task.WaitAsync(TimeSpan.FromSeconds(10));
		cts.Cancel();
		// Awaiting run lets the loop stop on cancellation before the assertions.
		await run;

		Assert.Equal([(report, CollectionChangeAction.Add), (report, CollectionChangeAction.Remove)], events);
		// Remove came no earlier than the report's expiry time.
		Assert.True(DateTimeOffset.UtcNow >= report.InvalidatedTime);
	}

	[Fact]
	public void ACoveringReportReplacesTheOngoingOneAndNewSubscribersGetTheRest() {
		using var manager = new OngoingReportManager();
		var until = DateTimeOffset.UtcNow.AddMinutes(5);
		var old = Reports.Make("a", 35, 139, 0, invalidated: until);
		var other = Reports.Make("b", 35, 139, 0, invalidated: until.AddMinutes(1));
		manager.Report(old);
		manager.Report(other);
		var events = new List<(ReportViewModel, CollectionChangeAction)>();
		// Subscribing after two reports are held replays them as Existing, in the order reported.
		manager.Changed += (r, a) => events.Add((r, a));

		// Built with the same arguments as old, so old is removed and then the revision added.
		var revision = Reports.Make("a", 35, 139, 0, invalidated: until);
		manager.Report(revision);
		var expiredAlready = Reports.Make("c", 35, 139, 0, invalidated: DateTimeOffset.UtcNow.AddSeconds(-1));
		// Already past its expiry, it raises no event, as the expected list shows.
		manager.Report(expiredAlready);

		Assert.Equal([
			(old, CollectionChangeAction.Existing), (other, CollectionChangeAction.Existing),
			(old, CollectionChangeAction.Remove), (revision, CollectionChangeAction.Add),
		], events);
	}
}
