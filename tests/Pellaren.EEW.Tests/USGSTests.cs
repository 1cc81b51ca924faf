using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.Map;
using Pellaren.EEW.QuakeML;
using Pellaren.EEW.QuakeML.Map;
using Pellaren.EEW.Report;
using Pellaren.EEW.USGS;
using Pellaren.EEW.USGS.Map;
using Pellaren.EEW.USGS.Model;
using QuakeML;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The USGS source end to end in both its formats: the real workers read the feeds, details and
/// product files served by the endpoint stand-in at their real addresses (tests/endpoints), and
/// the engine runs the generators as the app registers them.
/// </summary>
public class USGSTests {
	private const string Feeds = "/earthquakes/feed/v1.0/summary/";
	private static readonly Uri s_quakeMLBase = new("https://earthquake.usgs.gov/earthquakes/feed/v1.0/quakeml.php");
	private static readonly Uri s_geoJSONBase = new("https://earthquake.usgs.gov/earthquakes/feed/v1.0/geojson.php");
	private static readonly PointF s_epicenter = new(121.874f, 23.612f);

	public USGSTests() => TestMessages.Init();

	private static Uri Feed(string name) => new(Feeds + name, UriKind.Relative);

	/// <summary>
	/// Runs the engine with the worker until it has reported <paramref name="count"/> times.
	/// </summary>
	private static async Task<List<ReportViewModel>> RunEngine(USGSWorker worker, int count) {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		using var engine = new CoreWorker(new RecordingTTSWorker()) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		var qml = new QuakeMLEventRVMGenerator();
		qml.AddExtension(new USGSQuakeMLExtension());
		engine.RegisterViewModelGenerator(qml);
		engine.RegisterViewModelGenerator(new USGSContoursRVMGenerator());
		var reports = new List<ReportViewModel>();
		var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		var polled = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		engine.Reported += (_, vm) => {
			lock (reports) {
				reports.Add(vm);
				if (reports.Count == count) done.TrySetResult();
			}
		};
		engine.AddWorker(worker);
		// After the engine's own handler, which marks the worker connected.
		worker.Heartbeat += (_, _) => polled.TrySetResult();
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);
		await Task.WhenAll(done.Task, polled.Task).WaitAsync(TimeSpan.FromSeconds(20));
		Assert.True(engine.Status[worker].IsConnected);
		Assert.Empty(engine.Status[worker].Exceptions);
		cts.Cancel();
		return reports;
	}

	private static void AssertEventReport(ReportViewModel report) {
		Assert.Equal("Earthquake Information", report.Title);
		Assert.Equal("United States Geological Survey", report.Source);
		Assert.Equal(new DateTimeOffset(2026, 12, 10, 6, 21, 34, 512, TimeSpan.Zero), report.Time);
		Assert.Equal("38 km SE of Hualien City, Taiwan", report.Location);
		Assert.Equal(LocationSpecificity.Locality, report.LocationSpecificity);
		Assert.Equal([("Magnitude:Moment", "6.4"), ("HypocenterDepth", "22.5 km")], report.Properties.Select(p => (p.Type.Name, p.Value)));
		Assert.Contains(new USGSEventGroupKey("us7000rk2m"), report.GroupKeys);
		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new QuakeMLEventMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(Assert.IsType<Event>(report.Model), EmptyMapGeneratorContext.Instance, ref culture));
		Assert.Equal(s_epicenter, Assert.IsType<HypocenterElement>(Assert.Single(map.Elements)).Location);
	}

	[Fact]
	public async Task AQuakeMLFeedEventBecomesAReport() {
		var worker = new USGSQuakeMLWorker(s_quakeMLBase);
		worker.SetFeedRelativeUri(Feed("significant_week.quakeml"));
		AssertEventReport(Assert.Single(await RunEngine(worker, 1)));
	}

	[Fact]
	public async Task TheProductsOfAGeoJSONFeedEventBecomeReports() {
		var worker = new USGSGeoJSONWorker(s_geoJSONBase);
		worker.SetFeedRelativeUri(Feed("significant_week.geojson"));
		worker.SetFilter(new() { ["origin"] = ["quakeml.xml"], ["shakemap"] = ["download/cont_mmi.json"] });
		var reports = await RunEngine(worker, 2);

		AssertEventReport(reports.Single(r => r.Model is Event));
		var report = reports.Single(r => r.Model is USGSContours);
		Assert.Equal("ShakeMap Contours", report.Title);
		Assert.Equal("United States Geological Survey", report.Source);
		Assert.Equal([("Intensity:MMI", "Ⅵ")], report.Properties.Select(p => (p.Type.Name, p.Value)));
		// Grouped with the event's own report.
		Assert.Contains(new USGSEventGroupKey("us7000rk2m"), report.GroupKeys);

		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new USGSContoursMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(report.Model, EmptyMapGeneratorContext.Instance, ref culture));
		var lines = Assert.IsType<GroupElement>(map.Elements.First()).Elements.Cast<MultiLineElement>().ToList();
		Assert.Equal([4f, 2f, 4f], lines.Select(l => l.StrokeWidth));
		Assert.Equal([2, 1, 1], lines.Select(l => l.Lines.Count()));
		Assert.Equal(s_epicenter, Assert.IsType<HypocenterElement>(map.Elements.Last()).Location);
	}

	/// <summary>
	/// A file is named within its product type: cont_mmi.json belongs to the ShakeMap, not to
	/// the origin, so only the PGV contours are fetched. That file has no contours, and ShakeMap
	/// then writes its bbox as a string.
	/// </summary>
	[Fact]
	public async Task TheFilterFetchesOnlyTheFilesNamedForTheirProductType() {
		var worker = new USGSGeoJSONWorker(s_geoJSONBase);
		worker.SetFeedRelativeUri(Feed("significant_week.geojson"));
		worker.SetFilter(new() { ["origin"] = ["download/cont_mmi.json"], ["shakemap"] = ["download/cont_pgv.json"] });
		var received = new List<object>();
		var errors = new List<Exception>();
		var polled = new TaskCompletionSource();
		worker.Received += (_, m) => received.Add(m);
		worker.ErrorEmitted += (_, e) => errors.Add(e);
		worker.Heartbeat += (_, _) => polled.TrySetResult();
		using var cts = new CancellationTokenSource();
		var run = worker.RunAsync(cts.Token);
		await polled.Task.WaitAsync(TimeSpan.FromSeconds(20));
		cts.Cancel();
		await run;

		Assert.Empty(errors);
		var contours = Assert.IsType<USGSContours>(Assert.Single(received));
		Assert.Equal("download/cont_pgv.json", contours.Name);
		Assert.Empty(contours.Features);
		Assert.Equal([121.874, 23.612, 121.874, 23.612], contours.BoundingBox);
	}

	/// <summary>
	/// Switching the feed polls the new one at once, well before the next minute, and raises
	/// only what the previous poll did not: all_hour also lists the Taiwan event.
	/// </summary>
	[Fact]
	public async Task ASwitchedFeedIsPolledAtOnceForWhatIsNew() {
		var worker = new USGSQuakeMLWorker(s_quakeMLBase);
		worker.SetFeedRelativeUri(Feed("significant_week.quakeml"));
		var received = new List<string>();
		var errors = new List<Exception>();
		var polls = new SemaphoreSlim(0);
		worker.Received += (_, m) => received.Add(((Event)m).description[0].text);
		worker.ErrorEmitted += (_, e) => errors.Add(e);
		worker.Heartbeat += (_, _) => polls.Release();
		using var cts = new CancellationTokenSource();
		var run = worker.RunAsync(cts.Token);
		Assert.True(await polls.WaitAsync(TimeSpan.FromSeconds(20)));
		Assert.Equal(["38 km SE of Hualien City, Taiwan"], received);

		worker.SetFeedRelativeUri(Feed("all_hour.quakeml"));
		Assert.True(await polls.WaitAsync(TimeSpan.FromSeconds(20)));
		cts.Cancel();
		await run;
		Assert.Empty(errors);
		Assert.Equal(["38 km SE of Hualien City, Taiwan", "6 km NW of Ridgecrest, CA"], received);
	}
}
