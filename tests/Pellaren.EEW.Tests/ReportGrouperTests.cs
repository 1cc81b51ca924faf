/*
 * Tests ReportGrouper, which sorts reported view models into groups. GroupUpdated is raised with
 * the group a report joins, and GroupRemoved when a merge absorbs a group. Reports.Make builds
 * each report from a source name, latitude, longitude and a fourth number, with optional serial
 * and expiry. The last test checks HypocenterGroupKey matching directly.
 */
using Pellaren.EEW.Core;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

public class ReportGrouperTests {
	[Fact]
	public void ReportsOfOneEventFromTwoSourcesShareAGroup() {
		var grouper = new ReportGrouper();
		var groups = new List<ReportGroup>();
		grouper.GroupUpdated += (_, g) => groups.Add(g);

		grouper.Report(Reports.Make("source-a", 35.0, 139.0, 0));
		// A point about 0.3 degrees away joins the first group, while one in the southern
		// hemisphere starts its own.
		grouper.Report(Reports.Make("source-b", 35.3, 139.2, 10));
		grouper.Report(Reports.Make("far-away", -41.0, 174.0, 5));

		Assert.Same(groups[0], groups[1]);
		Assert.Equal(2, groups[1].Count);
		Assert.NotSame(groups[0], groups[2]);
	}

	[Fact]
	public void RevisionsOfAUnitAreOrderedBySerial() {
		var grouper = new ReportGrouper();
		ReportGroup? group = null;
		grouper.GroupUpdated += (_, g) => group = g;

		var second = Reports.Make("a", 35, 139, 0, serial: 2);
		var first = Reports.Make("a", 35, 139, 0, serial: 1);
		// Serial 1 is issued five seconds after serial 2, yet sorts first: order follows serial,
		// not issue time.
		first.UtcIssueTime = second.UtcIssueTime.AddSeconds(5);
		grouper.Report(second);
		grouper.Report(first);

		var unit = Assert.Single(group!);
		Assert.Equal([first, second], unit.ToList());
		// LatestReport is the highest serial, not the last one added.
		Assert.Same(second, unit.LatestReport);
	}

	[Fact]
	public void AReportBridgingTwoGroupsMergesThem() {
		var grouper = new ReportGrouper();
		var removed = new List<ReportGroup>();
		ReportGroup? updated = null;
		grouper.GroupRemoved += (_, g) => removed.Add(g);
		grouper.GroupUpdated += (_, g) => updated = g;

		grouper.Report(Reports.Make("early", 35, 139, 0));
		grouper.Report(Reports.Make("late", 35, 139, 150));
		// 0 and 150 are too far apart to share a group; 75 matches both, so the two groups merge
		// into one of three reports and the other is removed.
		grouper.Report(Reports.Make("bridge", 35, 139, 75));

		Assert.Single(removed);
		Assert.Equal(3, updated!.Count);
	}

	[Fact]
	public void ExcludedReportsAreNotGrouped() {
		var grouper = new ReportGrouper();
		var raised = false;
		grouper.GroupUpdated += (_, _) => raised = true;
		var report = Reports.Make("a", 35, 139, 0);
		report.IsExcludedFromHistory = true;

		grouper.Report(report);

		Assert.False(raised);
	}

	[Fact]
	public void HypocentresMatchWithinTimeAndDistanceOnly() {
		var key = new HypocenterGroupKey(35, 139, Reports.Origin, 6, 10);

		// One degree of latitude and 60 seconds still match; five degrees do not; three minutes
		// fail the pre-match on time alone.
		Assert.True(key.Match(key with { Latitude = 36, UtcOriginTime = Reports.Origin.AddSeconds(60) }));
		Assert.False(key.Match(key with { Latitude = 40 }));
		Assert.False(key.PreMatch(key with { UtcOriginTime = Reports.Origin.AddMinutes(3) }));
		// A key with an origin one second later compares greater.
		Assert.True(key.CompareTo(key with { UtcOriginTime = Reports.Origin.AddSeconds(1) }) < 0);
	}
}
