using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.Map;
using Pellaren.EEW.NOAA;
using Pellaren.EEW.NOAA.Map;
using Pellaren.EEW.NOAA.Model;
using Pellaren.EEW.NOAA.TTS;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The NOAA tsunami warning centres end to end: the real workers, built as WorkerService builds
/// them, read the feeds, the event list and the event documents served by the endpoint stand-in
/// at their real addresses (tests/endpoints/www.tsunami.gov), and the engine runs the generators.
/// </summary>
public class NOAATests {
	public NOAATests() => TestMessages.Init();

	private static NOAAAtomWorker Worker(string center) => new(
		new($"https://www.tsunami.gov/events/xml/{center}Atom.xml"),
		new("https://www.tsunami.gov/"),
		new("/php/esri.php?e=t", UriKind.Relative),
		center, true);

	[Fact]
	public async Task BulletinsBecomeReportsSpokenEntriesAndMaps() {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var tts = new RecordingTTSWorker();
		using var engine = new CoreWorker(tts) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		engine.RegisterViewModelGenerator(new NOAAAtomRVMGenerator());
		engine.RegisterTTSMessageGenerator(new NOAATTSMessageGenerator());
		engine.SetTTSCultures([new(CultureInfo.GetCultureInfo("en-GB"))]);
		var reports = new List<ReportViewModel>();
		engine.Reported += (_, vm) => { lock (reports) reports.Add(vm); };
		NOAAAtomWorker ntwc = Worker("PAAQ"), ptwc = Worker("PHEB");
		engine.AddWorker(ntwc);
		engine.AddWorker(ptwc);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);

		// A worker's heartbeat follows its first whole poll (the event list, then the feed).
		for (var i = 0; i < 2000 && !(engine.Status[ntwc].IsConnected && engine.Status[ptwc].IsConnected); i++) await Task.Delay(10);
		var status = engine.Status;
		cts.Cancel();
		Assert.True(status[ntwc].IsConnected && status[ptwc].IsConnected);

		// The NTWC worker raises its older event from the list and the bulletin of its feed once,
		// although the list names it too; the PTWC worker only its own bulletin.
		Assert.Equal(3, reports.Count);
		var warning = reports.Single(r => r.Title == "Tsunami Message");
		Assert.Equal(new DateTimeOffset(2026, 11, 3, 18, 44, 21, TimeSpan.Zero), warning.Time);
		Assert.Equal("Offshore Cape Mendocino, California", warning.Location);
		Assert.Equal([("TsunamiWarning:NOAA", "Tsunami Warning"), ("Magnitude:Moment", "7.0"), ("HypocenterDepth", "6 mi")],
			warning.Properties.Select(p => (p.Type.Name, p.Value)));
		// Issued 18:49, valid 60 minutes; the depth key is in kilometres.
		Assert.Equal(new DateTimeOffset(2026, 11, 3, 19, 49, 0, TimeSpan.Zero), warning.InvalidatedTime);
		Assert.Equal(6 * 1.609344f, warning.GroupKeys.OfType<HypocenterGroupKey>().Single().Depth!.Value, 3);

		var information = reports.Single(r => r.Title == "Tsunami Information Statement");
		Assert.Equal("Information Statement", information.Properties[0].Value);

		var threat = reports.Single(r => r.Title == "Tsunami Threat Message");
		Assert.Equal([("TsunamiWarning:NOAA", "Waves over 3 m"), ("Magnitude:Moment", "8.1"), ("HypocenterDepth", "20 km")],
			threat.Properties.Select(p => (p.Type.Name, p.Value)));

		Assert.Equal(3, tts.Entries.Count);
		var spokenWarning = tts.Entries.Single(e => e.Title == "Tsunami message");
		Assert.Equal("Tsunami message\nOffshore Cape Mendocino, California: a magnitude 7.0 earthquake occurred at 18:44 UTC.\n"
			+ "Tsunami warning for Coastal areas between and including Point Arena, California and the California/Oregon border.\n"
			+ "Tsunami advisory for Coastal areas between and including the California/Oregon border and Cape Blanco, Oregon.\n",
			spokenWarning.Text.ReplaceLineEndings("\n"));
		Assert.Equal(0, spokenWarning.Priority);
		Assert.Contains("Waves over 3 metres for RUSSIA.\nWaves of 1 to 3 metres for JAPAN.\nWaves of 0.3 to 1 metre for MIDWAY IS.\n",
			tts.Entries.Single(e => e.Title == "Tsunami threat message").Text.ReplaceLineEndings("\n"));
		Assert.Equal(1, tts.Entries.Single(e => e.Title == "Tsunami information statement").Priority);

		// The NTWC segments draw the NWS zones their codes name: the marine zone PZZ450 has no
		// forecast zone, CAZ103>104 is a range (five zones in all), and the advisory goes under the warning.
		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new NOAAMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(warning.Model, EmptyMapGeneratorContext.Instance, ref culture));
		var zones = Masked(map).Elements.Cast<MultiLineElement>().ToList();
		Assert.Equal([Color.FromArgb(255, 150, 0), .. Enumerable.Repeat(Color.FromArgb(255, 40, 0), 4)], zones.Select(z => z.BorderColor));

		// PTWC zones are found by their normalized names, in the threat-zone lines or else as the
		// zone's point (MIDWAY IS.), from the least to the most severe; observed waves are drawn
		// in metres.
		map = Assert.IsType<GroupElement>(maps.TryGenerate(threat.Model, EmptyMapGeneratorContext.Instance, ref culture));
		var threatZones = Masked(map).Elements.ToList();
		Assert.Equal(new PointF(-177.37f, 28.21f), Assert.IsType<PointElement>(threatZones[0]).Location);
		Assert.Equal([Color.FromArgb(255, 40, 0), Color.FromArgb(200, 0, 255)], threatZones.Skip(1).Cast<MultiLineElement>().Select(z => z.BorderColor));
		Assert.Equal([0.6f, 1.5f * 0.3048f], map.Elements.OfType<TsunamiHeightElement>().Select(h => h.Height));
	}

	private static MaskedGroupElement Masked(GroupElement map) =>
		Assert.IsType<MaskedGroupElement>(Assert.IsType<OngoingGroupElement>(map.Elements.First()).Elements.Single());

	private static tsunamiEvent Bulletin(string eventId, string wmoid, int number, params string[] categories) => new() {
		TWCBulletin = new() {
			TWCEventID = eventId,
			WMOID = new() { Value = wmoid },
			WMOCenterID = "PAAQ",
			bulletinNumber = number.ToString(CultureInfo.InvariantCulture),
			bulletinName = "Bulletin",
			bulletinIssueTime = "2026-11-03T18:49:00Z",
			bulletinAreas = categories.Select(c => new segment { segmentCategory = c }).ToArray(),
			preliminarySeismicInformation = new() {
				magnitude = new() { Value = 7, type = "Mww" },
				originTime = "2026-11-03-T18:44:21 UTC",
				depth = new() { Value = "10", unit = "kilometers" },
				lat = 40.4,
				@long = -125,
				locationName = ["Offshore Cape Mendocino, California"],
			},
		},
		tsunamiInformation = [],
	};

	private static ReportViewModel Report(tsunamiEvent e) {
		var culture = CultureInfo.GetCultureInfo("en-US");
		return new NOAAAtomRVMGenerator().Generate(e, EmptyRVMGeneratorContext.Instance, ref culture);
	}

	[Fact]
	public void CancellationsSetNoExpiryAndNeedNoValidTime() {
		// No validTime: a cancellation, or a bulletin without segments, never reads it.
		foreach (var e in new[] { Bulletin("tfm2x9", "WEPA41", 3, "Cancellation"), Bulletin("tfm2x9", "WEPA41", 3) }) {
			var report = Report(e);
			Assert.Null(report.InvalidatedTime);
			Assert.Equal("Cancellation", report.Properties[0].Value);
			// The origin time written with a stray '-' before the 'T' and a zone name is read as UTC.
			Assert.Equal(new DateTimeOffset(2026, 11, 3, 18, 44, 21, TimeSpan.Zero), report.Time);
		}
	}

	[Fact]
	public void BulletinsGroupByEventAndProductAndOrderByNumber() {
		IReportUnitKey Unit(string eventId, string wmoid) => Report(Bulletin(eventId, wmoid, 1, "Information")).GroupKeys.OfType<IReportUnitKey>().Single();
		// NTWC's segmented product goes with its Alaska products; PTWC's Pacific product does not.
		Assert.Equal(Unit("tfm2x9", "WEAK53"), Unit("tfm2x9", "WEPA41"));
		Assert.NotEqual(Unit("tfm2x9", "WEPA40"), Unit("tfm2x9", "WEPA41"));
		Assert.NotEqual(Unit("tfk3q2", "WEPA41"), Unit("tfm2x9", "WEPA41"));
		// The international Caribbean products go together, apart from the domestic ones.
		Assert.Equal(Unit("26307001", "WECA43"), Unit("26307001", "WECA41"));
		Assert.NotEqual(Unit("26307001", "WECA42"), Unit("26307001", "WECA41"));

		var second = Report(Bulletin("tfm2x9", "WEPA41", 2, "Information")).RevisionKey!;
		var tenth = Report(Bulletin("tfm2x9", "WEAK51", 10, "Information")).RevisionKey!;
		Assert.True(second.IsComparableWith(tenth));
		Assert.True(second.CompareTo(tenth) < 0);
	}
}
