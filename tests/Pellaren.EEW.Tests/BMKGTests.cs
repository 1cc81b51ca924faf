using System.Globalization;
using Pellaren.EEW.BMKGOpenData;
using Pellaren.EEW.BMKGOpenData.Map;
using Pellaren.EEW.BMKGOpenData.TTS;
using Pellaren.EEW.Core;
using Pellaren.EEW.Map;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The BMKG source end to end: its real worker polls the feeds served by the endpoint stand-in at
/// their real addresses (tests/endpoints), and the engine runs its generators.
/// </summary>
public class BMKGTests {
	public BMKGTests() => TestMessages.Init();

	[Fact]
	public async Task EachEarthquakeOfTheFeedsBecomesOneReportAndOneSpokenEntryOldestFirst() {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var tts = new RecordingTTSWorker();
		using var engine = new CoreWorker(tts) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		engine.RegisterViewModelGenerator(new BMKGEarthquakeRVMGenerator());
		engine.RegisterTTSMessageGenerator(new BMKGEarthquakeTTSMessageGenerator());
		engine.SetTTSCultures([new(CultureInfo.GetCultureInfo("en-GB"))]);
		var reports = new List<ReportViewModel>();
		var two = new TaskCompletionSource();
		engine.Reported += (_, vm) => {
			lock (reports) {
				reports.Add(vm);
				if (reports.Count == 2) two.TrySetResult();
			}
		};
		// As WorkerService builds it with both lists enabled; each repeats the latest earthquake,
		// gempaterkini.json without its felt intensities.
		var worker = new BMKGOpenDataWorker(new("https://data.bmkg.go.id/DataMKG/TEWS/autogempa.json"));
		worker.SetDataUris([new("https://data.bmkg.go.id/DataMKG/TEWS/gempaterkini.json"), new("https://data.bmkg.go.id/DataMKG/TEWS/gempadirasakan.json")]);
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);

		await two.Task.WaitAsync(TimeSpan.FromSeconds(20));
		for (var i = 0; i < 500 && tts.Entries.Count < 2; i++) await Task.Delay(10);
		await Task.Delay(200);
		cts.Cancel();

		Assert.True(engine.Status[worker].IsConnected);
		Assert.Equal(2, reports.Count);
		Assert.Equal(2, tts.Entries.Count);
		Assert.Equal(3.1f, Assert.IsType<BMKGEarthquake>(reports[0].Model).Magnitude);
		var report = reports[1];
		Assert.Equal("Earthquake Information", report.Title);
		Assert.Equal(new DateTimeOffset(2026, 12, 14, 9, 12, 5, TimeSpan.FromHours(7)), report.Time);
		Assert.Equal(TimeSpan.FromHours(7), report.Time!.Value.Offset);
		Assert.Equal("Pusat gempa berada di darat 21 km BaratDaya Kab. Sukabumi", report.Location);
		Assert.Equal([("Intensity:MMI", "Ⅳ"), ("Magnitude", "5.3"), ("HypocenterDepth", "10 km")],
			report.Properties.Select(p => (p.Type.Name, p.Value)));
		var entry = tts.Entries[1];
		Assert.Contains("At 09:12, a magnitude 5.3 earthquake occurred in Pusat gempa berada di darat 21 km BaratDaya Kab. Sukabumi. The depth was 10 kilometres.", entry.Text);
		Assert.Contains("Felt with intensity 4 in Kab. Sukabumi; intensity 3 in Pelabuhan Ratu, Cianjur; intensity 2 in Kota Bogor.", entry.Text);

		// Regencies are drawn from the bundled outlines ("Kab. Sukabumi" after dropping "Kab. "),
		// districts as labels only ("Pelabuhan Ratu" through its alias), weakest first.
		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new BMKGEarthquakeMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(report.Model, EmptyMapGeneratorContext.Instance, ref culture)).Elements.ToList();
		Assert.Equal(3, Assert.IsType<GroupElement>(map[0]).Elements.OfType<MultiPolygonElement>().Count());
		Assert.Equal(["II", "III", "III", "IV"], Assert.IsType<GroupElement>(map[1]).Elements.Cast<LabeledPointElement>().Select(l => l.Text));
	}
}
