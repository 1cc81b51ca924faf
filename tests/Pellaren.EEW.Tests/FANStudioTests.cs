/*
 * Runs the FAN Studio worker against its feed through the HTTPS proxy, and checks that messages
 * from whitelisted sources become reports and spoken entries in arrival order. The test also
 * checks what they carry, and the map built for the first warning. A second test feeds JSON
 * straight into the worker's handler to check its source filter in both modes. A third test
 * bypasses the worker and engine and hands reports to a ReportGrouper, to check how revisions are
 * ordered and how a cancellation ends a warning.
 */
using System.Globalization;
using System.Text;
using Pellaren.EEW.Core;
using Pellaren.EEW.FANStudio;
using Pellaren.EEW.FANStudio.Map;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.FANStudio.TTS;
using Pellaren.EEW.Map;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The FAN Studio source end to end: its real worker reads the feed served by the endpoint
/// stand-in at its real address (tests/endpoints), and the engine runs its generators.
/// </summary>
public class FANStudioTests {
	public FANStudioTests() => TestMessages.Init();

	/// <summary>
	/// Hands messages to the worker as its WebSocket connection would.
	/// </summary>
	private sealed class FeedWorker() : FANStudioAllWorker(new Uri("wss://ws.fanstudio.tech/all")) {
		/// <summary>
		/// Wraps the JSON in a UTF-8 stream and calls the worker's Handle directly, so the filter
		/// can be tested without a connection.
		/// </summary>
		public Task Send(string json) => Handle(new MemoryStream(Encoding.UTF8.GetBytes(json)), CancellationToken.None);
	}

	[Fact]
	public async Task FeedMessagesOfTheChosenSourcesBecomeReportsAndSpokenEntries() {
		// Fails at once when HTTPS_PROXY is unset, that is, when the tests were not started
		// through the script named in the message.
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var tts = new RecordingTTSWorker();
		using var engine = new CoreWorker(tts) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		engine.RegisterViewModelGenerator(new CEAEEWRVMGenerator());
		engine.RegisterViewModelGenerator(new CENCEarthquakeRVMGenerator());
		engine.RegisterViewModelGenerator(new CWAEEWRVMGenerator());
		engine.RegisterViewModelGenerator(new HKOEarthquakeRVMGenerator());
		engine.RegisterTTSMessageGenerator(new CEAEEWTTSMessageGenerator());
		engine.RegisterTTSMessageGenerator(new FANStudio.TTS.CENCEarthquakeTTSMessageGenerator());
		engine.RegisterTTSMessageGenerator(new FANStudio.TTS.CWAEEWTTSMessageGenerator());
		// Only one culture is configured, so each spoken model gives exactly one entry.
		engine.SetTTSCultures([new(CultureInfo.GetCultureInfo("en-GB"))]);
		var reports = new List<ReportViewModel>();
		var done = new TaskCompletionSource();
		engine.Reported += (_, vm) => {
			lock (reports) {
				reports.Add(vm);
				// The CWAEEW report is the last one expected, so its arrival ends the wait.
				if (vm.Model is CWAEEW) done.TrySetResult();
			}
		};
		var worker = new FANStudioAllWorker(new Uri("wss://ws.fanstudio.tech/all")) { IsFilterWhitelist = true };
		// In whitelist mode only these three sources pass. An HKO generator is registered, but HKO
		// messages are filtered out before they reach the engine.
		worker.SetFilter(["cea", "cenc", "cwa-eew"]);
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);

		await done.Task.WaitAsync(TimeSpan.FromSeconds(20));
		// Speech can lag behind the reports, so this polls for at most 5 seconds until three
		// entries arrive.
		for (var i = 0; i < 500 && tts.Entries.Count < 3; i++) await Task.Delay(10);
		// Read before cancelling: a stopped worker counts as disconnected.
		Assert.True(engine.Status[worker].IsConnected);
		cts.Cancel();

		Assert.Equal([typeof(CEAEEW), typeof(CENCEarthquake), typeof(CWAEEW)], reports.Select(r => r.Model!.GetType()));
		var warning = reports[0];
		Assert.Equal("Earthquake Early Warning (No. 2)", warning.Title);
		Assert.Equal(new DateTimeOffset(2026, 12, 14, 10, 15, 0, TimeSpan.FromHours(8)), warning.Time);
		// The warning becomes invalid 5 minutes after its time.
		Assert.Equal(warning.Time + TimeSpan.FromMinutes(5), warning.InvalidatedTime);
		Assert.Equal("四川雅安市芦山县", warning.Location);
		// The estimated intensity comes first, ahead of the magnitude and the depth.
		Assert.Equal([("Intensity:CSIS", "Ⅶ"), ("Magnitude", "5.1"), ("HypocenterDepth", "12 km")],
			warning.Properties.Select(p => (p.Type.Name, p.Value)));
		Assert.Equal([("Magnitude", "5.2"), ("HypocenterDepth", "10 km")], reports[1].Properties.Select(p => (p.Type.Name, p.Value)));
		Assert.Equal(("Earthquake Early Warning (No. 3, final)", "花蓮縣近海"), (reports[2].Title, reports[2].Location));

		// One entry each for the CEA, CENC and CWA models, each with its own registered speech
		// generator.
		Assert.Equal(3, tts.Entries.Count);
		Assert.Contains("At 10:15, a magnitude 5.1 earthquake occurred in 四川雅安市芦山县. The depth was 12 kilometres.", tts.Entries[0].Text);
		Assert.Contains("The estimated intensity at the epicentre is 7.", tts.Entries[0].Text);

		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new CEAEEWMapGenerator(), new FANStudio.Map.CENCEarthquakeMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(warning.Model, EmptyMapGeneratorContext.Instance, ref culture));
		// The hypocenter sits inside the OngoingGroupElement that is the map's last element, at
		// longitude 102.95 and latitude 30.31.
		Assert.Equal(new System.Drawing.PointF(102.95f, 30.31f), Assert.IsType<HypocenterElement>(Assert.Single(Assert.IsType<OngoingGroupElement>(map.Elements.Last()).Elements)).Location);
	}

	[Fact]
	public async Task TheFilterPassesOnlyTheListedSourcesOrAllButThem() {
		var worker = new FeedWorker();
		var received = new List<Type>();
		worker.Received += (_, model) => received.Add(model.GetType());
		// Sends the same message body under four source keys and returns a copy of what the worker
		// raised, clearing the list first so each call starts empty.
		async Task<List<Type>> Feed() {
			received.Clear();
			foreach (var key in new[] { "cea", "hko", "kma", "jma" })
				await worker.Send($$$"""{"source":"{{{key}}}","data":{"id":"1","shockTime":"2026-12-14T10:15:00","placeName":"x","latitude":30,"longitude":103,"magnitude":5}}""");
			return [.. received];
		}

		// With no filter every source with a model passes.
		Assert.Equal([typeof(CEAEEW), typeof(HKOEarthquake), typeof(KMAEarthquake)], await Feed());
		// The filter starts in blacklist mode, so hko is dropped. jma is dropped too, but it
		// produced no model even without a filter.
		worker.SetFilter(["hko", "jma"]);
		Assert.Equal([typeof(CEAEEW), typeof(KMAEarthquake)], await Feed());
		worker.IsFilterWhitelist = true;
		// In whitelist mode only hko passes; jma is listed but still yields nothing.
		Assert.Equal([typeof(HKOEarthquake)], await Feed());
	}

	[Fact]
	public void RevisionsFollowTheUpdateNumberOrTheOfficialReportAndACancellationEndsAWarning() {
		// The grouper is driven directly, without the engine or any worker.
		var grouper = new ReportGrouper();
		ReportGroup? group = null;
		grouper.GroupUpdated += (_, g) => group = g;
		var issued = new DateTime(2026, 12, 14, 2, 15, 30, DateTimeKind.Utc);
		void Report(IContextedGenerator<IRVMGeneratorContext, ReportViewModel> generator, object model) {
			var culture = CultureInfo.GetCultureInfo("en-US");
			var vm = generator.Generate(model, EmptyRVMGeneratorContext.Instance, ref culture);
			// Each report is issued after the one before, so only the revision key can put a late
			// one first.
			vm.UtcIssueTime = issued = issued.AddSeconds(5);
			grouper.Report(vm);
		}
		// Finds the unit whose latest report's source starts with the given prefix, compared
		// ordinally. It throws unless exactly one unit matches.
		ReportUnit Unit(string source) => group!.Single(u => u.LatestReport.Source!.StartsWith(source, StringComparison.Ordinal));
		var warning = new SichuanEEW { Id = "SC.1", ShockTime = new(2026, 12, 14, 10, 15, 0), PlaceName = "四川雅安市芦山县", Latitude = 30.3f, Longitude = 102.9f, Magnitude = 5.3f };
		var report = new CENCEarthquake { Id = "CC.1", ShockTime = warning.ShockTime, PlaceName = warning.PlaceName, Latitude = 30.3f, Longitude = 102.96f };

		Report(new FANStudio.SichuanEEWRVMGenerator(), warning with { Updates = 3 });
		// Update 2 is issued after update 3 but ranks below it, so the unit's latest report stays
		// No. 3.
		Report(new FANStudio.SichuanEEWRVMGenerator(), warning with { Updates = 2, Magnitude = 5.0f });
		Report(new FANStudio.CENCEarthquakeRVMGenerator(), report with { InfoTypeName = "[正式测定]", Magnitude = 5.2f });
		// The [自动测定] report is issued later, but the [正式测定] one stays latest, as the 5.2 magnitude
		// checked below shows.
		Report(new FANStudio.CENCEarthquakeRVMGenerator(), report with { InfoTypeName = "[自动测定]", Magnitude = 5.0f });

		Assert.Equal("Earthquake Early Warning (No. 3)", Unit("Sichuan").LatestReport.Title);
		Assert.False(Unit("Sichuan").IsCanceled);
		Assert.Equal("5.2", Unit("China Earthquake Networks Center").LatestReport.Properties.Single(p => p.Type.Name == "Magnitude").Value);

		// A higher update number marked as a cancel becomes the unit's latest report and cancels
		// the unit.
		Report(new FANStudio.SichuanEEWRVMGenerator(), warning with { Updates = 4, IsCancel = true });
		Assert.True(Unit("Sichuan").IsCanceled);
		Assert.Equal("Earthquake Early Warning cancelled", Unit("Sichuan").LatestReport.Title);
		// A cancelled warning has no invalidation time.
		Assert.Null(Unit("Sichuan").LatestReport.InvalidatedTime);
	}
}
