/*
 * Runs the NowQuake CENC Int worker in a CoreWorker engine against its websocket address. It
 * checks the first report raised, the single spoken entry, and the map built from that report's
 * Model. TrySetResult succeeds only once, so later reports are ignored.
 */
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.Map;
using Pellaren.EEW.NowQuakeCENCInt;
using Pellaren.EEW.NowQuakeCENCInt.Map;
using Pellaren.EEW.NowQuakeCENCInt.Model;
using Pellaren.EEW.NowQuakeCENCInt.TTS;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The NowQuake CENC Int source end to end: its real worker reads the feed served by the endpoint
/// stand-in at its real address (tests/endpoints), and the engine runs its generators.
/// </summary>
public class NowQuakeCENCIntTests {
	public NowQuakeCENCIntTests() => TestMessages.Init();

	[Fact]
	public async Task AFeedMessageBecomesAReportAndASpokenEntry() {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var tts = new RecordingTTSWorker();
		using var engine = new CoreWorker(tts) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		engine.RegisterViewModelGenerator(new NowQuakeCENCIntDataRVMGenerator());
		engine.RegisterTTSMessageGenerator(new NowQuakeCENCIntDataTTSMessageGenerator());
		engine.SetTTSCultures([new(CultureInfo.GetCultureInfo("en-GB"))]);
		var reported = new TaskCompletionSource<ReportViewModel>();
		engine.Reported += (_, vm) => reported.TrySetResult(vm);
		var worker = new NowQuakeCENCIntWorker(new Uri("wss://api-cencint-public.nowquake.cn/websocket"));
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);

		// Waits at most 20 seconds for the first report.
		var report = await reported.Task.WaitAsync(TimeSpan.FromSeconds(20));
		// Speech can follow the report, so this polls for up to about 5 seconds until an entry
		// exists.
		for (var i = 0; i < 500 && tts.Entries.Count == 0; i++) await Task.Delay(10);
		Assert.True(engine.Status[worker].IsConnected);
		cts.Cancel();

		Assert.Equal("Earthquake Report", report.Title);
		Assert.Equal("China Earthquake Networks Center", report.Source);
		// 11:00 at +08:00 is 03:00 UTC.
		Assert.Equal(new DateTimeOffset(2026, 12, 1, 11, 0, 0, TimeSpan.FromHours(8)), report.Time);
		Assert.Equal("四川雅安市芦山县", report.Location);
		Assert.Equal(LocationSpecificity.Locality, report.LocationSpecificity);
		// Intensity values use Roman numeral characters; Ⅵ is spoken as 6 below.
		Assert.Equal([("Intensity:CSIS", "Ⅵ"), ("Magnitude:SurfaceWave", "5.2"), ("HypocenterDepth", "12 km")],
			report.Properties.Select(p => (p.Type.Name, p.Value)));
		Assert.IsType<WsData>(report.Model);
		var entry = Assert.Single(tts.Entries);
		// Speech was set to en-GB, yet the entry's culture is the neutral en.
		Assert.Equal("en", entry.Culture.Name);
		Assert.StartsWith("Earthquake report", entry.Text);
		Assert.Contains("a magnitude 5.2 earthquake occurred in 四川雅安市芦山县. The depth was 12 kilometres.", entry.Text);
		Assert.Contains("maximum intensity 6 in Ya'an, Sichuan.", entry.Text);

		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new NowQuakeCENCIntDataMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(report.Model, EmptyMapGeneratorContext.Instance, ref culture));
		var stations = Assert.IsType<GroupElement>(map.Elements.First());
		// The first group holds the station labels, listed Ⅲ then Ⅵ.
		Assert.Equal(["Ⅲ", "Ⅵ"], stations.Elements.Cast<LabeledPointElement>().Select(p => p.Text));
		// The hypocentre is drawn last; PointF takes X as longitude 102.9 and Y as latitude 30.3.
		Assert.Equal(new System.Drawing.PointF(102.9f, 30.3f), Assert.IsType<HypocenterElement>(map.Elements.Last()).Location);
	}
}
