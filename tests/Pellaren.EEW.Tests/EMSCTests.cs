/*
 * Runs the real EMSC real-time worker, connected through the HTTPS proxy that the test environment
 * provides. It checks that an event's creation and its later update become two reports of one
 * unit, with the update holding the later revision key. The test also builds a map from the
 * update's model and checks where its hypocenter is placed. The engine's report culture is en-US,
 * so titles and keys are in English.
 */
using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.EMSC;
using Pellaren.EEW.EMSC.Map;
using Pellaren.EEW.Map;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The EMSC real-time source end to end: its real worker reads the feed served by the endpoint
/// stand-in at its real address (tests/endpoints), and the engine runs its generator.
/// </summary>
public class EMSCTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so the message setup runs before every test.
	/// </summary>
	public EMSCTests() => TestMessages.Init();

	[Fact]
	public async Task ACreatedEventAndItsUpdateBecomeOrderedRevisionsOfOneReport() {
		// Fails at once when HTTPS_PROXY is unset, that is, when the tests were not started
		// through the script named in the message.
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		using var engine = new CoreWorker(new RecordingTTSWorker()) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		engine.RegisterViewModelGenerator(new EMSCRealTimeEventRVMGenerator());
		var reports = new List<ReportViewModel>();
		var two = new TaskCompletionSource();
		engine.Reported += (_, vm) => {
			// Reported may be raised on an engine thread, so the list is guarded, and the wait is
			// released exactly when the second report arrives.
			lock (reports) {
				reports.Add(vm);
				if (reports.Count == 2) two.TrySetResult();
			}
		};
		var worker = new EMSCRealTimeWorker(new("wss://www.seismicportal.eu/standing_order/websocket"));
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);

		await two.Task.WaitAsync(TimeSpan.FromSeconds(20));
		cts.Cancel();

		// Reports arrive in feed order: the creation first, then the update.
		var (created, updated) = (reports[0], reports[1]);
		Assert.Equal("Earthquake Information", updated.Title);
		Assert.Equal("European-Mediterranean Seismological Centre", updated.Source);
		Assert.Equal(new DateTimeOffset(2026, 12, 14, 3, 5, 12, 800, TimeSpan.Zero), updated.Time);
		Assert.Equal("Western Turkey", updated.Location);
		Assert.Equal(LocationSpecificity.Region, updated.LocationSpecificity);
		// The magnitude's scale follows the event's magnitude type.
		Assert.Equal([("Magnitude:Local", "Magnitude (ml)", "3.9"), ("HypocenterDepth", "Depth", "10 km")],
			created.Properties.Select(p => (p.Type.Name, p.Key, p.Value)));
		// The creation's ml magnitude maps to the Local scale and the update's mw to the Moment
		// scale. The depth also changes between the two, from 10 km to 7 km.
		Assert.Equal([("Magnitude:Moment", "Magnitude (mw)", "4.1"), ("HypocenterDepth", "Depth", "7 km")],
			updated.Properties.Select(p => (p.Type.Name, p.Key, p.Value)));
		// One unit, the update being the later revision.
		Assert.Equal(created.UnitKeys, updated.UnitKeys);
		// Revision keys are only ordered after checking that they can be compared; the update must
		// then sort after the creation.
		Assert.True(updated.RevisionKey!.IsComparableWith(created.RevisionKey!));
		Assert.True(updated.RevisionKey.CompareTo(created.RevisionKey) > 0);

		var maps = new ContextedGeneratorManager<IMapGeneratorContext, MapElement>([new EMSCRealTimeEventMapGenerator()]);
		var culture = CultureInfo.InvariantCulture;
		// The point is built as (longitude, latitude), so X is 26.51 and Y is 39.28.
		var map = Assert.IsType<GroupElement>(maps.TryGenerate(updated.Model, EmptyMapGeneratorContext.Instance, ref culture));
		Assert.Equal(new PointF(26.51f, 39.28f), Assert.IsType<HypocenterElement>(Assert.Single(map.Elements)).Location);
	}
}
