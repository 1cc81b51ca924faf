/*
 * Runs the real GlobalQuake workers against a local GlobalQuakeServer on loopback. The tests check
 * reports for a detected quake, its revision and its removal, and the order of those reports in a
 * unit. They also check the map, the quality grading of protocol version 15, and the refusal by a
 * server of another version.
 */
using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.GlobalQuake;
using Pellaren.EEW.GlobalQuake.Map;
using Pellaren.EEW.Map;
using Pellaren.EEW.Report;
using Pellaren.EEW.Stubs;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The GlobalQuake source end to end: its real worker talks to the stand-in server
/// (stubs/GlobalQuakeServer) on loopback, and the engine runs its generator.
/// </summary>
public class GlobalQuakeTests {
	public GlobalQuakeTests() => TestMessages.Init();

	/// <summary>
	/// Owns one engine running a single worker, and collects its reports so a test can wait for the
	/// n-th one.
	/// </summary>
	private sealed class Run : IDisposable {
		private readonly CancellationTokenSource _cts = new();
		private readonly List<ReportViewModel> _reports = [];
		/// <summary>
		/// Continuations run asynchronously, so completing this from the engine's Reported handler
		/// does not run the waiting test code on the engine's thread.
		/// </summary>
		private TaskCompletionSource _changed = new(TaskCreationOptions.RunContinuationsAsynchronously);
		public readonly CoreWorker Engine = new(new RecordingTTSWorker()) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };

		public Run(ISourceWorker worker) {
			Engine.RegisterViewModelGenerator(new GlobalQuakeRVMGenerator());
			Engine.Reported += (_, vm) => {
				lock (_reports) _reports.Add(vm);
				_changed.TrySetResult();
			};
			Engine.AddWorker(worker);
			_ = Engine.RunAsync(_cts.Token);
		}

		/// <summary>
		/// Returns the count-th report, counting from 1, within 20 seconds in total. The signal
		/// task is taken before the count is checked, so a report arriving between the check and
		/// the wait still wakes this call.
		/// </summary>
		public async Task<ReportViewModel> Next(int count) {
			for (var deadline = DateTime.UtcNow.AddSeconds(20); ;) {
				var changed = _changed.Task;
				lock (_reports) if (_reports.Count >= count) return _reports[count - 1];
				await changed.WaitAsync(deadline - DateTime.UtcNow);
				// A fresh signal is needed after each wake, because a completed task would
				// otherwise end every later wait at once.
				_changed = new(TaskCreationOptions.RunContinuationsAsynchronously);
			}
		}

		public void Dispose() {
			// Cancels the run before disposing the engine.
			_cts.Cancel();
			Engine.Dispose();
		}
	}

	[Fact]
	public async Task RevisionsOfADetectedEarthquakeReportAndItsRemovalCancelsThem() {
		// A fixed seed makes the server produce the same quake values on every run.
		using var server = new GlobalQuakeServer(seed: 7);
		// As WorkerService builds it.
		var worker = new GlobalQuakeWorker("127.0.0.1", server.Port);
		using var run = new Run(worker);

		var first = await run.Next(1);
		var quake = server.Quake;
		Assert.Equal("Automatic Earthquake Detection", first.Title);
		Assert.Equal("GlobalQuake", first.Source);
		// The report time keeps whole milliseconds only: for example, 12,345 ticks past a
		// millisecond boundary drops 2,345 ticks, since a millisecond is 10,000 ticks.
		Assert.Equal(new DateTimeOffset(quake.OriginTime.Ticks - quake.OriginTime.Ticks % TimeSpan.TicksPerMillisecond, TimeSpan.Zero), first.Time);
		// With no place name, the location is latitude then longitude, each with two decimals.
		Assert.Equal(string.Format(CultureInfo.InvariantCulture, "{0:0.00}°, {1:0.00}°", quake.Latitude, quake.Longitude), first.Location);
		Assert.Equal([("Magnitude", quake.Magnitude.ToString("F1", CultureInfo.InvariantCulture)), ("HypocenterDepth", $"{quake.Depth:0} km")],
			first.Properties.Select(p => (p.Type.Name, p.Value)));
		var model = Assert.IsType<GlobalQuakeReport>(first.Model);
		// The first report is revision 1 and carries no quality.
		Assert.Equal((quake.Id.ToString(), 1, null), (model.Id, model.RevisionId, model.Quality));

		server.Update();
		var second = await run.Next(2);
		Assert.Equal((2, server.Quake.Magnitude), (((GlobalQuakeReport)second.Model!).RevisionId, ((GlobalQuakeReport)second.Model!).Magnitude));
		server.Remove();
		var removal = await run.Next(3);
		Assert.Equal("Earthquake Detection Withdrawn", removal.Title);
		Assert.True(run.Engine.Status[worker].IsConnected);

		// The removal comes last in the unit, whatever order the reports reach the grouper in.
		var grouper = new ReportGrouper();
		ReportGroup? group = null;
		grouper.GroupUpdated += (_, g) => group = g;
		// The reports are fed out of order. The unit still orders them as first, second, removal,
		// and the removal cancels it.
		foreach (var report in new[] { second, removal, first }) grouper.Report(report);
		var unit = Assert.Single(group!);
		Assert.True(unit.IsCanceled);
		Assert.Same(removal, unit.LatestReport);
		Assert.Equal([first, second, removal], unit);

		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new GlobalQuakeMapViewGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(second.Model, EmptyMapGeneratorContext.Instance, ref culture)).Elements.ToList();
		// Map points take longitude as X and latitude as Y.
		var location = new PointF(server.Quake.Longitude, server.Quake.Latitude);
		Assert.Equal(location, Assert.IsType<WaveCircleElement>(map[0]).HypocenterLocation);
		var hypocenter = Assert.IsType<HypocenterElement>(Assert.Single(Assert.IsType<OngoingGroupElement>(map[1]).Elements));
		Assert.Equal((location, false), (hypocenter.Location, hypocenter.IsLowQuality));
	}

	[Fact]
	public async Task APIVersion15GradesTheHypocenterAndAServerOfAnotherVersionRefuses() {
		using var server = new GlobalQuakeServer(seed: 11);
		using var run = new Run(new GlobalQuakeWorker15("127.0.0.1", server.Port));
		var report = await run.Next(1);
		var q = server.Quake;
		// Computes the quality level from the server's error estimates, station count and
		// percentage, for comparison with the report.
		var level = new HypocenterQualityData15(q.ErrDepth, q.ErrEW, q.ErrNS, q.ErrOrigin, q.Pct, q.Stations).QualityLevel;
		Assert.Equal(("Quality", level.ToString(CultureInfo.InvariantCulture)), (report.Properties[^1].Type.Name, report.Properties[^1].Value));
		var culture = CultureInfo.InvariantCulture;
		var map = (GroupElement)new GlobalQuakeMapViewGenerator().Generate((GlobalQuakeReport)report.Model!, EmptyMapGeneratorContext.Instance, ref culture);
		// A hypocenter counts as low quality when its level is 4 or more.
		Assert.Equal(level >= 4, map.Elements.OfType<OngoingGroupElement>().Single().Elements.Cast<HypocenterElement>().Single().IsLowQuality);

		// This server speaks protocol 16, which the version 15 worker cannot use.
		using var other = new GlobalQuakeServer(seed: 11, protocolVersion: 16);
		var refused = new GlobalQuakeWorker15("127.0.0.1", other.Port);
		var error = new TaskCompletionSource<Exception>();
		// There is no engine here; the worker's own error event is watched directly.
		refused.ErrorEmitted += (_, e) => error.TrySetResult(e);
		using var cts = new CancellationTokenSource();
		_ = refused.RunAsync(cts.Token);
		// The server's refusal reaches the worker as an error with this message.
		Assert.Equal("Incompatible client version.", (await error.Task.WaitAsync(TimeSpan.FromSeconds(20))).Message);
		cts.Cancel();
	}
}
