/*
 * Runs two CWA Open Data report kinds through the engine and checks what comes out of each.
 * RunAsync builds a CoreWorker around a RecordingTTSWorker, registers one report generator and one
 * speech generator, adds the given worker, starts the engine and waits for the first Reported
 * event. It then gives speech a short time to arrive before cancelling. Each test checks the
 * report's fields and its single spoken entry. It then checks the map that a map generator, run
 * outside the engine, draws from the report's model.
 */
using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.CWAOpenData;
using Pellaren.EEW.CWAOpenData.Map;
using Pellaren.EEW.CWAOpenData.Model;
using Pellaren.EEW.CWAOpenData.TTS;
using Pellaren.EEW.Map;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The CWA Open Data sources end to end: the real worker polls the datastore served by the
/// endpoint stand-in at its real address (tests/endpoints), with the minutes WorkerService gives
/// it, and the engine runs the report and speech generators; the map generator draws the same
/// model.
/// </summary>
public class CWATests {
	/// <summary>
	/// Offset of the expected times; DateTimeOffset equality compares instants, so these pin the
	/// absolute time the feed gives.
	/// </summary>
	private static readonly TimeSpan Taiwan = TimeSpan.FromHours(8);

	public CWATests() => TestMessages.Init();

	private static async Task<(ReportViewModel Report, RecordingTTSWorker Tts)> RunAsync(
		ISourceWorker worker, IContextedGenerator<IRVMGeneratorContext, ReportViewModel> rvm, IContextedGenerator<TTS.ITTSMessageGeneratorContext, TTS.TTSEntry> tts
	) {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var speech = new RecordingTTSWorker();
		using var engine = new CoreWorker(speech) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		engine.RegisterViewModelGenerator(rvm);
		engine.RegisterTTSMessageGenerator(tts);
		engine.SetTTSCultures([new(CultureInfo.GetCultureInfo("en-GB"))]);
		// Only the first report counts; TrySetResult ignores any later ones instead of throwing.
		var reported = new TaskCompletionSource<ReportViewModel>();
		engine.Reported += (_, vm) => reported.TrySetResult(vm);
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);
		var report = await reported.Task.WaitAsync(TimeSpan.FromSeconds(20));
		// Speech can trail the Reported event, so this polls for up to about five seconds (500 ×
		// 10 ms) for the first entry.
		for (var i = 0; i < 500 && speech.Entries.Count == 0; i++) await Task.Delay(10);
		// Read before cancellation stops the engine.
		Assert.True(engine.Status[worker].IsConnected);
		cts.Cancel();
		return (report, speech);
	}

	[Fact]
	public async Task AnEarthquakeReportBecomesAReportASpokenEntryAndAMap() {
		var (report, tts) = await RunAsync(
			new CWAReportWorker<Earthquake>(new Uri("https://opendata.cwa.gov.tw/api/v1/rest/datastore/E-A0015-001"), "any-token", 10, 1440),
			new CWAEarthquakeRVMGenerator(), new CWAEarthquakeTTSMessageGenerator());

		var origin = new DateTimeOffset(2024, 12, 8, 3, 44, 49, Taiwan);
		Assert.Equal("Earthquake Report", report.Title);
		Assert.Equal("Central Weather Administration", report.Source);
		Assert.Equal(origin, report.Time);
		// The feed gives earthquake reports no valid time: the worker's 10 minutes count from the origin.
		Assert.Equal(origin.AddMinutes(10), report.InvalidatedTime);
		Assert.Equal("花蓮縣政府南方  12.2  公里 (位於花蓮縣近海)", report.Location);
		Assert.Equal([("Intensity:CWASIS", "5-"), ("Magnitude:Local", "5.8"), ("HypocenterDepth", "10 km")],
			report.Properties.Select(p => (p.Type.Name, p.Value)));
		var model = Assert.IsType<Earthquake>(report.Model);
		// "pga" and "pgv" are lower case in the feed.
		var station = model.Intensity.ShakingAreas[0].EqStations[0];
		Assert.Equal((96.1f, 12.4f), (station.PGA.IntScaleValue, station.PGV.IntScaleValue));

		var entry = Assert.Single(tts.Entries);
		Assert.Equal("eq_d", entry.Sound);
		Assert.Contains("At 03:44, a magnitude 5.8 earthquake occurred in 花蓮縣政府南方  12.2  公里 (位於花蓮縣近海), at a depth of 10 kilometres.", entry.Text);
		Assert.Contains("The maximum intensity was 5 lower in Hualien County.", entry.Text);

		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new CWAEarthquakeMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		// TryGenerate takes the culture by ref; the result must be a group whose first element
		// holds the stations and whose last is the hypocenter.
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(report.Model, EmptyMapGeneratorContext.Instance, ref culture));
		var stations = Assert.IsType<GroupElement>(map.Elements.First());
		// Weakest first, so the strongest is drawn on top.
		Assert.Equal(["3", "4", "5-"], stations.Elements.Cast<LabeledPointElement>().Select(p => p.Text));
		Assert.Equal(new PointF(121.61f, 23.88f), Assert.IsType<HypocenterElement>(map.Elements.Last()).Location);
	}

	[Fact]
	public async Task ATsunamiWarningBecomesAReportASpokenWarningAndAMap() {
		var (report, tts) = await RunAsync(
			new CWAReportWorker<Tsunami>(new Uri("https://opendata.cwa.gov.tw/api/v1/rest/datastore/E-A0014-001"), "any-token", 1440, 17280),
			new CWATsunamiRVMGenerator(), new CWATsunamiTTSMessageGenerator());

		Assert.Equal("Tsunami Warning", report.Title);
		Assert.Equal(new DateTimeOffset(2024, 12, 8, 3, 44, 49, Taiwan), report.Time);
		// The feed's valid time stands; the worker's day applies only to reports without one.
		Assert.Equal(new DateTimeOffset(2024, 12, 8, 9, 50, 0, Taiwan), report.InvalidatedTime);
		Assert.Equal([("TsunamiHeight", "1–3 m"), ("Magnitude:Local", "7.2"), ("HypocenterDepth", "10 km")],
			report.Properties.Select(p => (p.Type.Name, p.Value)));

		var entry = Assert.Single(tts.Entries);
		Assert.Equal(("Tsunami warning", "tsunami", 0), (entry.Title, entry.Sound, entry.Priority));
		// Both sentences must be present, with the eastern coast's 1–3 m forecast before the
		// northeastern one; east > 0 also needs some text ahead of it, and the full text is the
		// failure message.
		var east = entry.Text.IndexOf("Waves of 1 to 3 metres are expected on the eastern coast at 03:58.", StringComparison.Ordinal);
		var northeast = entry.Text.IndexOf("Waves of 0.3 to 1 metre are expected on the northeastern coast at 04:05.", StringComparison.Ordinal);
		Assert.True(east > 0 && northeast > east, entry.Text);

		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new CWATsunamiMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(report.Model, EmptyMapGeneratorContext.Instance, ref culture));
		// The first element is an ongoing group wrapping exactly one masked group, which holds
		// four masks and the coloured coast lines.
		var areas = Assert.IsType<MaskedGroupElement>(Assert.IsType<OngoingGroupElement>(map.Elements.First()).Elements.Single());
		Assert.Equal(4, areas.Masks.Count());
		// The higher forecast is drawn last, on top: 0.3-1 m yellow, then 1-3 m red.
		Assert.Equal([Color.FromArgb(250, 245, 0), Color.FromArgb(255, 40, 0)], areas.Elements.Cast<MultiLineElement>().Select(l => l.BorderColor));
		Assert.Equal(new PointF(121.95f, 24.98f), areas.Elements.Cast<MultiLineElement>().First().Lines.Single().First());
		// The second element is the observed height at one point, 0.4.
		var height = Assert.IsType<TsunamiHeightElement>(map.Elements.ElementAt(1));
		Assert.Equal((new PointF(121.62f, 23.98f), .4f), (height.Location, height.Height));
		Assert.IsType<HypocenterElement>(map.Elements.Last());
	}
}
