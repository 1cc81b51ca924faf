using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.Map;
using Pellaren.EEW.Report;
using Pellaren.EEW.TTS;
using Pellaren.EEW.Wolfx;
using Pellaren.EEW.Wolfx.Map;
using Pellaren.EEW.Wolfx.Model;
using Pellaren.EEW.Wolfx.TTS;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The Wolfx source end to end: its real worker reads the feed served by the endpoint stand-in at
/// its real address (tests/endpoints: a heartbeat, a JMA warning, a Sichuan warning and CENC's
/// list), and the engine runs its generators; then the rules the reports rest on.
/// </summary>
public class WolfxTests {
	private static readonly Uri s_feed = new("wss://ws-api.wolfx.jp/all_eew");

	public WolfxTests() => TestMessages.Init();

	[Fact]
	public async Task FeedMessagesBecomeReportsSpokenEntriesAndMaps() {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var tts = new RecordingTTSWorker();
		using var engine = new CoreWorker(tts) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		engine.RegisterViewModelGenerator(new CENCEarthquakeRVMGenerator());
		engine.RegisterViewModelGenerator(new CENCEEWRVMGenerator());
		engine.RegisterViewModelGenerator(new CWAEEWRVMGenerator());
		engine.RegisterViewModelGenerator(new FujianEEWRVMGenerator());
		engine.RegisterViewModelGenerator(new JMAEEWRVMGenerator());
		engine.RegisterViewModelGenerator(new SichuanEEWRVMGenerator());
		engine.RegisterTTSMessageGenerator(new CENCEarthquakeTTSMessageGenerator());
		engine.RegisterTTSMessageGenerator(new CENCEEWTTSMessageGenerator());
		engine.RegisterTTSMessageGenerator(new CWAEEWTTSMessageGenerator());
		engine.RegisterTTSMessageGenerator(new FujianEEWTTSMessageGenerator());
		engine.RegisterTTSMessageGenerator(new JMAEEWTTSMessageGenerator());
		engine.RegisterTTSMessageGenerator(new SichuanEEWTTSMessageGenerator());
		engine.SetTTSCultures([new(CultureInfo.GetCultureInfo("en-GB"))]);
		var reports = new List<ReportViewModel>();
		var three = new TaskCompletionSource();
		engine.Reported += (_, vm) => {
			lock (reports) {
				reports.Add(vm);
				if (reports.Count == 3) three.TrySetResult();
			}
		};
		// As the app sets it up: a whitelist of every kind the settings offer.
		var worker = new WolfxWorker(s_feed) { IsFilterWhitelist = true };
		worker.SetFilter([typeof(SichuanEEW), typeof(FujianEEW), typeof(CENCEEW), typeof(CWAEEW), typeof(JMAEEW), typeof(WolfxEarthquakeList<CENCEarthquake>)]);
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);

		await three.Task.WaitAsync(TimeSpan.FromSeconds(20));
		for (var i = 0; i < 500 && tts.Entries.Count < 3; i++) await Task.Delay(10);
		cts.Cancel();

		Assert.True(engine.Status[worker].IsConnected);
		var (jma, sichuan, cenc) = (reports[0], reports[1], reports[2]);

		Assert.IsType<JMAEEW>(jma.Model);
		Assert.Equal("Earthquake Early Warning", jma.Title);
		Assert.Equal(new DateTimeOffset(2026, 3, 5, 14, 29, 58, TimeSpan.FromHours(9)), jma.Time);
		Assert.Equal("福島県沖", jma.Location);
		Assert.Equal([("Intensity:JMA", "5+"), ("Magnitude:JMA", "6.1"), ("HypocenterDepth", "50 km")],
			jma.Properties.Select(p => (p.Type.Name, p.Value)));
		Assert.True(jma.RevisionKey is { Serial: 5, IsFinalRevision: true, IsCancellation: false });
		Assert.Equal(jma.Time + TimeSpan.FromMinutes(5), jma.InvalidatedTime);

		Assert.IsType<SichuanEEW>(sichuan.Model);
		Assert.Equal("四川雅安市芦山县", sichuan.Location);
		Assert.Equal([("Intensity:CSIS", "Ⅵ"), ("Magnitude", "4.6"), ("HypocenterDepth", "12 km")],
			sichuan.Properties.Select(p => (p.Type.Name, p.Value)));
		Assert.Equal(3, sichuan.RevisionKey?.Serial);

		// Of CENC's list, only its newest earthquake is raised.
		var quake = Assert.IsType<CENCEarthquake>(cenc.Model);
		Assert.Equal("云南大理州漾濞县", cenc.Location);
		Assert.Equal([("Magnitude", "4.2"), ("HypocenterDepth", "10 km")], cenc.Properties.Select(p => (p.Type.Name, p.Value)));

		Assert.Equal(3, tts.Entries.Count);
		Assert.Contains("At 14:29, a magnitude 6.1 earthquake occurred in 福島県沖. The depth was 50 kilometres.", tts.Entries[0].Text);
		Assert.Contains("The estimated maximum intensity is 5 upper.", tts.Entries[0].Text);
		Assert.Contains("a magnitude 4.6 earthquake occurred in 四川雅安市芦山县. The depth was 12 kilometres.", tts.Entries[1].Text);
		Assert.Contains("At 08:30, a magnitude 4.2 earthquake occurred in 云南大理州漾濞县.", tts.Entries[2].Text);

		// The JMA map: the forecast areas by intensity, the strongest last, then the wave circle and
		// the epicentre.
		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new JMAEEWMapGenerator(), new CENCEarthquakeMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(jma.Model, EmptyMapGeneratorContext.Instance, ref culture));
		var elements = map.Elements.ToList();
		Assert.Equal(3, Assert.IsType<GroupElement>(elements[0]).Elements.OfType<MultiPolygonElement>().Count());
		Assert.Equal(["4", "4", "5+"], Assert.IsType<GroupElement>(elements[1]).Elements.Cast<LabeledPointElement>().Select(p => p.Text));
		Assert.Equal(new PointF(141.6f, 37.4f), Assert.IsType<WaveCircleElement>(elements[2]).HypocenterLocation);
		map = Assert.IsType<GroupElement>(maps.TryGenerate(quake, EmptyMapGeneratorContext.Instance, ref culture));
		Assert.Equal(new PointF(99.87f, 25.67f), Assert.IsType<HypocenterElement>(Assert.Single(map.Elements)).Location);
	}

	/// <summary>
	/// The filter picks by model type: CENC's list passes as its list type, not as its
	/// earthquakes' type, and a blacklist passes every kind it does not name.
	/// </summary>
	[Theory]
	[InlineData(true, new[] { typeof(SichuanEEW), typeof(CENCEarthquake) }, new[] { typeof(SichuanEEW) })]
	[InlineData(true, new[] { typeof(WolfxEarthquakeList<CENCEarthquake>) }, new[] { typeof(CENCEarthquake) })]
	[InlineData(false, new[] { typeof(SichuanEEW) }, new[] { typeof(JMAEEW), typeof(CENCEarthquake) })]
	public async Task TheFilterPassesOrDropsKindsByModelType(bool isWhitelist, Type[] filter, Type[] expected) {
		var worker = new WolfxWorker(s_feed) { IsFilterWhitelist = isWhitelist };
		worker.SetFilter(filter);
		var received = new List<Type>();
		var beats = 0;
		var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
		worker.Received += (_, model) => received.Add(model.GetType());
		// One heartbeat on connecting, then one as each of the four messages comes, just before it
		// is handled.
		worker.Heartbeat += (_, _) => {
			if (++beats == 5) done.TrySetResult();
		};
		worker.ErrorEmitted += (_, e) => done.TrySetException(e);
		using var cts = new CancellationTokenSource();
		var run = ((ISourceWorker)worker).RunAsync(cts.Token);
		await done.Task.WaitAsync(TimeSpan.FromSeconds(20));
		await Task.Delay(300);
		cts.Cancel();
		await run;

		Assert.Equal(expected, received);
	}

	/// <summary>
	/// JMA's telegram decides the revision: the serial orders the reports as a number (10 after
	/// 9; from 100 on, A0), the last report is final, and a cancellation ends the warning and
	/// draws nothing.
	/// </summary>
	[Fact]
	public void JMATelegramsOrderByNumberAndEndByFinalReportOrCancellation() {
		const string head = "37 03 00 260305143015 C11 260305142958 ND20260305142958 ";
		const string body = " JD////////////// JN/// 289 N374 E1416 050 61 5+ RK66324 RT10/// RC0//// 9999=";
		var generator = new JMAEEWRVMGenerator();
		IReportRevisionKey Key(string telegram) {
			var culture = CultureInfo.GetCultureInfo("en-US");
			return generator.Generate(new JMAEEW(telegram), EmptyRVMGeneratorContext.Instance, ref culture).RevisionKey!;
		}

		var ninth = Key(head + "NCN009" + body);
		var tenth = Key(head + "NCN010" + body);
		var hundredth = Key(head + "NCN0A0" + body);
		Assert.True(tenth.IsComparableWith(ninth));
		Assert.True(tenth.CompareTo(ninth) > 0);
		Assert.True(hundredth.CompareTo(tenth) > 0);
		Assert.Equal(100, hundredth.Serial);
		Assert.False(tenth.IsFinalRevision);
		Assert.True(Key(head + "NCN911" + body).IsFinalRevision);

		var cancel = new JMAEEW("39 03 10 260305143105 C11 260305142958 ND20260305142958 NCN012 JD////////////// JN/// 9999=");
		var culture = CultureInfo.GetCultureInfo("en-US");
		var vm = generator.Generate(cancel, EmptyRVMGeneratorContext.Instance, ref culture);
		Assert.True(vm.RevisionKey is { IsCancellation: true, Serial: 12 });
		Assert.True(vm.RevisionKey.CompareTo(tenth) > 0);
		Assert.Null(vm.InvalidatedTime);
		Assert.Empty(vm.Properties);
		Assert.Empty(Assert.IsType<GroupElement>(new JMAEEWMapGenerator().Generate(cancel, EmptyMapGeneratorContext.Instance, ref culture)).Elements);
		var entry = new JMAEEWTTSMessageGenerator().Generate(cancel, EmptyTTSMessageGeneratorContext.Instance, ref culture);
		Assert.Contains("The earthquake early warning was cancelled.", entry.Text);
	}
}
