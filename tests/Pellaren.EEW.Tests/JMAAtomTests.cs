/*
 * Runs the JMA Atom worker inside a CoreWorker engine against the feed address, then checks what
 * comes out at each stage. It checks the three view models raised through Reported, the text the
 * recording TTS worker receives, and the map elements a map generator builds from each report's
 * Model. The second test drives the worker alone, with no engine, and records the titles it raises
 * under each filter mode. Both tests need HTTPS_PROXY set, and each ends its run by cancelling a
 * token once a TaskCompletionSource has fired.
 */
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.JMAAtom;
using Pellaren.EEW.JMAAtom.Map;
using Pellaren.EEW.JMAAtom.Model;
using Pellaren.EEW.JMAAtom.TTS;
using Pellaren.EEW.Map;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The JMA Atom source end to end: its real worker polls the feed served by the endpoint stand-in
/// at its real address (tests/endpoints) and fetches the entries' JMA XML reports, and the engine
/// runs its generators.
/// </summary>
public class JMAAtomTests {
	private static readonly Uri Feed = new("https://www.data.jma.go.jp/developer/xml/feed/eqvol.xml");

	/// <summary>
	/// xUnit builds a new instance for every test, so TestMessages.Init runs before each one.
	/// </summary>
	public JMAAtomTests() => TestMessages.Init();

	[Fact]
	public async Task FeedReportsBecomeReportsSpokenEntriesAndMaps() {
		// Stops the test before any request is made when HTTPS_PROXY is unset or empty; the
		// message names the script to run through.
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var tts = new RecordingTTSWorker();
		// View models are formatted in en-US while speech is set to en-GB below, so report text
		// and spoken text use separate cultures.
		using var engine = new CoreWorker(tts) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		engine.RegisterViewModelGenerator(new JMAAtomRVMGenerator());
		engine.RegisterTTSMessageGenerator(new JMAAtomTTSMessageGenerator());
		engine.SetTTSCultures([new(CultureInfo.GetCultureInfo("en-GB"))]);
		var reports = new List<ReportViewModel>();
		var all = new TaskCompletionSource();
		// Reported may fire on another thread, so the list is locked, and the source completes
		// when the third report lands.
		engine.Reported += (_, vm) => {
			lock (reports) {
				reports.Add(vm);
				if (reports.Count == 3) all.TrySetResult();
			}
		};
		// Every report type passes: the blacklist is empty.
		var worker = new JMAAtomWorker(Feed) { IsFilterWhitelist = false };
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		// The run task is discarded; the test ends it only through cts.
		_ = engine.RunAsync(cts.Token);

		// Throws a TimeoutException if three reports have not arrived within 20 seconds.
		await all.Task.WaitAsync(TimeSpan.FromSeconds(20));
		// Speech entries and the connected flag can lag the reports, so this polls every 10 ms for
		// at most 500 rounds (about 5 seconds) until three entries exist and the worker shows as
		// connected.
		for (var i = 0; i < 500 && (tts.Entries.Count < 3 || !engine.Status[worker].IsConnected); i++) await Task.Delay(10);
		cts.Cancel();

		Assert.True(engine.Status[worker].IsConnected);
		// Oldest entry first.
		Assert.Equal(["Seismic Intensity Flash Report", "Hypocenter and Seismic Intensity Information", "Tsunami Warning, Advisory and Forecast"], reports.Select(r => r.Title));
		var (flash, detail, tsunami) = (reports[0], reports[1], reports[2]);
		// DateTimeOffset equality compares the instant, so 23:06 at +09:00 equals 14:06 UTC.
		Assert.Equal(new DateTimeOffset(2021, 2, 17, 23, 6, 0, TimeSpan.FromHours(9)), detail.Time);
		Assert.Equal("福島県沖", detail.Location);
		// Properties are compared in order, as (type name, value) pairs.
		Assert.Equal([("Intensity:JMA", "3"), ("Magnitude:JMA", "4.5"), ("HypocenterDepth", "50 km")],
			detail.Properties.Select(p => (p.Type.Name, p.Value)));
		Assert.Equal("宮城県中部", flash.Location);
		Assert.Equal([("Intensity:JMA", "3")], flash.Properties.Select(p => (p.Type.Name, p.Value)));
		Assert.Equal("鳥島近海", tsunami.Location);
		Assert.Equal([("TsunamiWarning:JMA", "Tsunami advisory"), ("HypocenterDepth", "0 km")],
			tsunami.Properties.Select(p => (p.Type.Name, p.Value)));

		// Entries are matched to reports by index; Contains lets each text hold more than the
		// checked sentence.
		var spoken = tts.Entries.Select(e => e.Text).ToList();
		Assert.Contains("Seismic intensity 3 was observed in 宮城県中部, 福島県浜通り.", spoken[0]);
		Assert.Contains("At 23:06, an earthquake occurred in 福島県沖.", spoken[1]);
		Assert.Contains("Tsunami advisory for 伊豆諸島, 小笠原諸島.", spoken[2]);

		// Maps are built outside the engine: the manager tries its generator on a report's Model
		// with an empty context, and culture goes by ref so the call may change it.
		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new JMAAtomMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		// Stations absent from the station list are left out; the rest are drawn weakest first.
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(detail.Model!, EmptyMapGeneratorContext.Instance, ref culture));
		// The last nested group holds the station labels; the expected 1, 1, 1, 2 is ascending
		// intensity.
		Assert.Equal(["1", "1", "1", "2"], map.Elements.OfType<GroupElement>().Last().Elements.Cast<LabeledPointElement>().Select(s => s.Text));
		// A report without stations labels its areas.
		map = Assert.IsType<GroupElement>(maps.TryGenerate(flash.Model!, EmptyMapGeneratorContext.Instance, ref culture));
		// Both area labels read 3, the intensity the flash report carries above.
		Assert.Equal(["3", "3"], Assert.IsType<GroupElement>(map.Elements.Last()).Elements.Cast<LabeledPointElement>().Select(p => p.Text));
		// A tsunami advisory draws its coasts.
		map = Assert.IsType<GroupElement>(maps.TryGenerate(tsunami.Model!, EmptyMapGeneratorContext.Instance, ref culture));
		// The coast lines sit in a masked group that is the single child of an ongoing group, the
		// map's first element.
		var coasts = Assert.IsType<MaskedGroupElement>(Assert.IsType<OngoingGroupElement>(map.Elements.First()).Elements.Single());
		Assert.Equal(2, coasts.Elements.OfType<MultiLineElement>().Count());
	}

	/// <summary>
	/// The settings give the report types to receive, or with "others" chosen those to skip.
	/// </summary>
	[Theory]
	[InlineData(true, new[] { "震源・震度に関する情報" }, new[] { "震源・震度に関する情報" })]
	[InlineData(false, new[] { "震源・震度に関する情報" }, new[] { "震度速報", "津波警報・注意報・予報a" })]
	public async Task TheFilterChoosesReportsByType(bool whitelist, string[] filter, string[] expected) {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		// The worker is driven directly here, so its events are handled by the test instead of an
		// engine.
		var worker = new JMAAtomWorker(Feed) { IsFilterWhitelist = whitelist };
		// One list serves both modes: with true only the listed title passes, with false every
		// other title does, as the two data rows expect.
		worker.SetFilter(filter);
		var received = new List<string>();
		var polled = new TaskCompletionSource();
		// Records each model's Control.Title, the report type name the expected lists hold.
		worker.Received += (_, model) => received.Add(((JMAReport)model).Control.Title);
		// An error fails the wait with its exception; the first heartbeat ends the wait.
		worker.ErrorEmitted += (_, e) => polled.TrySetException(e);
		worker.Heartbeat += (_, _) => polled.TrySetResult();
		using var cts = new CancellationTokenSource();
		var run = worker.RunAsync(cts.Token);
		await polled.Task.WaitAsync(TimeSpan.FromSeconds(20));
		cts.Cancel();
		// Awaiting the run lets the worker stop on cancellation before the list is read, so no
		// late Received call races the assertion.
		await run;
		// Order matters: titles must appear in the order the worker raised them.
		Assert.Equal(expected, received);
	}
}
