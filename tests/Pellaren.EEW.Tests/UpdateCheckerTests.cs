/*
 * Runs the update checker end to end. Two workers on the same platform, at different current
 * versions, ask one endpoint for its latest version. The engine turns each answer into a report,
 * and the test checks which worker is told of an update.
 */
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.Report;
using Pellaren.EEW.UpdateChecker;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The update checker end to end: its real worker asks the endpoint stand-in (tests/endpoints,
/// for the placeholder update.example), and the engine runs its generator.
/// </summary>
public class UpdateCheckerTests {
	public UpdateCheckerTests() => TestMessages.Init();

	[Fact]
	public async Task ANewerVersionIsReportedByNumberNotByText() {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		using var engine = new CoreWorker(new RecordingTTSWorker()) { RVMCulture = CultureInfo.GetCultureInfo("en-US") };
		engine.RegisterViewModelGenerator(new VersionRVMGenerator());
		var reports = new Dictionary<object, ReportViewModel>();
		var two = new TaskCompletionSource();
		engine.Reported += (sender, vm) => {
			lock (reports) {
				// Reports are keyed by the model's Name, so the test waits for two distinct names.
				// A repeated report from one worker overwrites its entry and does not complete the
				// wait.
				reports[((VersionInfo)vm.Model!).Name] = vm;
				if (reports.Count == 2) two.TrySetResult();
			}
		};
		// The endpoint names 1.3.0: newer than 1.2.0, older than 1.10.0.
		var older = new UpdateCheckerWorker("1.2.0", "android");
		// Compared as text, "1.10.0" would sort before "1.3.0" and claim an update. Compared by
		// number, 10 > 3, so this worker is up to date.
		var newer = new UpdateCheckerWorker("1.10.0", "android");
		engine.AddWorker(older);
		engine.AddWorker(newer);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);

		await two.Task.WaitAsync(TimeSpan.FromSeconds(20));
		cts.Cancel();

		var update = reports["1.3.0"];
		Assert.True(update.Model is VersionInfo and not NullVersionInfo);
		Assert.Equal("A new version is available", update.Title);
		Assert.Equal("Update checker", update.Source);
		Assert.Equal([("Version", "1.3.0")], update.Properties.Select(p => (p.Type.Name, p.Value)));
		var upToDate = reports["1.10.0"];
		Assert.IsType<NullVersionInfo>(upToDate.Model);
		Assert.Equal("This version is the newest", upToDate.Title);
		// Equal unit keys mean both outcomes report for the same unit.
		Assert.Equal(update.UnitKeys, upToDate.UnitKeys);
	}
}
