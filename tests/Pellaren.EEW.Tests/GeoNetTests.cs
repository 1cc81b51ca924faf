using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.Core.Colors;
using Pellaren.EEW.FERegion;
using Pellaren.EEW.GeoNet;
using Pellaren.EEW.GeoNet.Map;
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.GeoNet.TTS;
using Pellaren.EEW.Map;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The GeoNet source end to end: its real worker polls the quake list, location histories and
/// strong-motion data served by the endpoint stand-in at their real addresses (tests/endpoints),
/// and the engine runs its generators.
/// </summary>
public class GeoNetTests {
	public GeoNetTests() => TestMessages.Init();

	/// <summary>
	/// Names places as the app does by default, by their Flinn-Engdahl region.
	/// </summary>
	private sealed class RegionNamingContext : IRVMGeneratorContext {
		private readonly LocationNamer _namer = new() { Namer = new FERegionShortNamer() };
		public ISeverityScheme SeverityScheme => DefaultSeverityScheme.Instance;
		public bool NameLocation(double lat, double lon, CultureInfo localCulture, ref CultureInfo targetCulture, out string name, out int specificity) {
			specificity = 3;
			return _namer.Name(lat, lon, localCulture, ref targetCulture, out name, ref specificity);
		}
	}

	private static GeoNetWorker NewWorker() => new(
		new Uri("https://api.geonet.org.nz/quake"),
		new Uri("https://api.geonet.org.nz/quake/history/index"),
		new Uri("https://api.geonet.org.nz/intensity/strong/processed/index"));

	/// <summary>
	/// Runs the engine until the worker's first poll has been handled (the heartbeat follows it).
	/// </summary>
	private static async Task<List<ReportViewModel>> RunFirstPoll(CoreWorker engine, GeoNetWorker worker) {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var reports = new List<ReportViewModel>();
		engine.Reported += (_, vm) => { lock (reports) reports.Add(vm); };
		engine.RegisterViewModelGenerator(new GeoNetQuakeHistoryRVMGenerator());
		engine.RegisterViewModelGenerator(new GeoNetQuakeRVMGenerator());
		engine.RegisterViewModelGenerator(new GeoNetStrongRVMGenerator());
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);
		for (var i = 0; i < 2000 && !(engine.Status.TryGetValue(worker, out var s) && s.IsConnected); i++) await Task.Delay(10);
		cts.Cancel();
		Assert.True(engine.Status[worker].IsConnected);
		lock (reports) return [.. reports];
	}

	[Fact]
	public async Task TheQuakeListAndStrongMotionBecomeReportsSpokenEntriesAndMaps() {
		var tts = new RecordingTTSWorker();
		using var engine = new GroupingCoreWorker(tts) { RVMCulture = CultureInfo.GetCultureInfo("en-US"), RVMGeneratorContext = new RegionNamingContext() };
		engine.RegisterTTSMessageGenerator(new GeoNetQuakeHistoryTTSMessageGenerator());
		engine.RegisterTTSMessageGenerator(new GeoNetQuakeTTSMessageGenerator());
		engine.RegisterTTSMessageGenerator(new GeoNetStrongTTSMessageGenerator());
		engine.SetTTSCultures([new(CultureInfo.GetCultureInfo("en-GB"))]);
		var groups = new HashSet<ReportGroup>();
		engine.GroupUpdated += (_, g) => { lock (groups) groups.Add(g); };

		var reports = await RunFirstPoll(engine, NewWorker());

		// Oldest quake first; the smaller one has no strong-motion data (404).
		Assert.Equal(["2026p910001", "2026p912345"], reports.Select(r => r.Model).OfType<Feature<GeoNetQuake>>().Select(f => f.Properties.PublicID));
		var quake = reports[1];
		Assert.Equal("Earthquake", quake.Title);
		Assert.Equal("GeoNet", quake.Source);
		Assert.Equal(new DateTimeOffset(2026, 12, 1, 3, 12, 45, 123, TimeSpan.Zero), quake.Time);
		Assert.Equal("20 km north-east of Seddon", quake.Location);
		Assert.Equal(LocationSpecificity.Locality, quake.LocationSpecificity);
		Assert.Equal([("Intensity:MMI", "Ⅴ"), ("Magnitude", "5.3"), ("HypocenterDepth", "12 km")],
			quake.Properties.Select(p => (p.Type.Name, p.Value)));

		// Strong motion has no origin time or place of its own: it joins its quake's group by
		// publicID, with accelerations turned from %g into gal.
		var strong = Assert.Single(reports, r => r.Model is GeoNetStrong);
		Assert.Equal("Strong Motion", strong.Title);
		Assert.Equal("Cook Strait, New Zealand", strong.Location);
		Assert.Equal([("Intensity:MMI", "Ⅵ"), ("PGA", "100.1 gal"), ("PGV", "8.7 cm/s"), ("Magnitude", "5.3"), ("HypocenterDepth", "12 km")],
			strong.Properties.Select(p => (p.Type.Name, p.Value)));
		Assert.Equal(3, reports.Count);
		lock (groups) {
			var group = Assert.Single(groups, g => g.Any(u => u.Contains(strong)));
			Assert.Contains(group, u => u.Contains(quake));
			Assert.DoesNotContain(group, u => u.Contains(reports[0]));
		}

		Assert.Equal(3, tts.Entries.Count);
		Assert.All(tts.Entries, e => Assert.Equal("en", e.Culture.Name));
		Assert.Equal("GeoNet earthquake report", tts.Entries[1].Title);
		Assert.Contains("At 16:12 New Zealand time, a magnitude 5.3 earthquake occurred, 20 km north-east of Seddon. The depth was 12 kilometres.", tts.Entries[1].Text);
		Assert.Contains("The intensity was 5 on the Modified Mercalli scale.", tts.Entries[1].Text);
		Assert.Contains("intensity 6 on the Modified Mercalli scale, was recorded at Ward Fire Station, 23 kilometres from the epicentre, with a peak ground acceleration of 100 gal.", tts.Entries[2].Text);

		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new GeoNetQuakeMapGenerator(), new GeoNetQuakeHistoryMapGenerator(), new GeoNetStrongMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var quakeMap = Assert.IsType<GroupElement>(maps.TryGenerate(quake.Model, EmptyMapGeneratorContext.Instance, ref culture));
		Assert.Equal(new System.Drawing.PointF(174.26f, -41.6f), Assert.IsType<HypocenterElement>(Assert.Single(quakeMap.Elements)).Location);
		var strongMap = Assert.IsType<GroupElement>(maps.TryGenerate(strong.Model, EmptyMapGeneratorContext.Instance, ref culture));
		var stations = Assert.IsType<GroupElement>(strongMap.Elements.First());
		Assert.Equal(["Ⅴ", "Ⅵ"], stations.Elements.Cast<LabeledPointElement>().Select(p => p.Text));
	}

	/// <summary>
	/// The list is asked for the quakes at or above the set MMI; the location history comes only
	/// when asked, oldest revision first, and strong-motion data not at all unless asked.
	/// </summary>
	[Fact]
	public async Task TheSettingsChooseTheQuakesAndWhatIsFetchedForThem() {
		using var engine = new CoreWorker(new RecordingTTSWorker()) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		var worker = NewWorker();
		worker.MinimumMMI = 5;
		worker.DoGetFullHistory = true;
		worker.DoGetStrongMotionInfo = false;

		var reports = await RunFirstPoll(engine, worker);

		Assert.Equal(["Earthquake", "Earthquake (revision)", "Earthquake (revision)"], reports.Select(r => r.Title));
		Assert.Equal("2026p912345", Assert.IsType<Feature<GeoNetQuake>>(reports[0].Model).Properties.PublicID);
		Assert.Equal(["25 km north-east of Seddon", "20 km north-east of Seddon"],
			reports.Skip(1).Select(r => Assert.IsType<Feature<GeoNetQuakeHistory>>(r.Model).Properties.Locality));
	}
}
