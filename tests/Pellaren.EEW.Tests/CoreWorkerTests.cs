/*
 * Drives CoreWorker with scripted in-memory source workers and small generators to check how it
 * records worker status, turns models into reports, chooses the cultures to speak in and keeps
 * spoken entries to those near the present. Each test starts RunAsync without awaiting it. It then
 * waits on an event or polls the engine's state, and cancels the token at the end.
 * RecordingTTSWorker keeps everything the engine pushes for speech so the tests can inspect it
 * afterwards.
 */
using System.Globalization;
using Pellaren.Common;
using Pellaren.EEW.Core;
using Pellaren.EEW.Report;
using Pellaren.EEW.TTS;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// Keeps each pushed entry in order. It locks on the list itself because the engine may push from a
/// thread other than the test's.
/// </summary>
internal sealed class RecordingTTSWorker : ITTSWorker {
	public List<TTSEntry> Entries { get; } = [];
	public void PushEntry(TTSEntry entry) {
		lock (Entries) Entries.Add(entry);
	}
}

public class CoreWorkerTests {
	/// <summary>
	/// A worker that sends the models it is given, then fails or waits to be cancelled.
	/// </summary>
	private sealed class ScriptedWorker(Exception? failure, params object[] models) : ISourceWorker {
		/// <summary>
		/// Completes in the finally block of RunAsync, so a test can await it to learn that the
		/// engine really cancelled this worker. A worker given a failure throws before that block
		/// is reached, so this never completes for it.
		/// </summary>
		public readonly TaskCompletionSource Cancelled = new();
		public string GetName(ref CultureInfo? culture) => "scripted";
		public event Handler<object>? Received;
		public event Handler<Heartbeat>? Heartbeat;
		public event Handler<Exception>? ErrorEmitted;

		/// <summary>
		/// Raises a heartbeat, then each model in order, then one non-fatal IOException. After that
		/// it throws the fatal failure if one was given, and otherwise waits until cancelled. The
		/// first test expects that IOException as the single entry in the status's exception list.
		/// </summary>
		public async Task RunAsync(CancellationToken cancellationToken) {
			Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
			foreach (var model in models) Received?.Invoke(this, model);
			ErrorEmitted?.Invoke(this, new IOException("dropped"));
			if (failure != null) throw failure;
			try {
				// An infinite delay only ends when the token is cancelled, by throwing
				// OperationCanceledException, so the worker stays running until StopWorker or the
				// engine cancels it.
				await Task.Delay(Timeout.Infinite, cancellationToken);
			}
			finally {
				Cancelled.TrySetResult();
			}
		}
	}

	/// <summary>
	/// Time is optional, so a Quake built with a name only yields a report with no time.
	/// </summary>
	private sealed record Quake(string Name, DateTimeOffset? Time = null);
	private sealed class QuakeGenerator : IContextedGenerator<Quake, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(Quake value, IRVMGeneratorContext context, ref CultureInfo culture) {
			// Replaces the culture through the ref parameter. The second test checks that the
			// report's culture is "en", which shows that the engine keeps the culture the
			// generator hands back.
			culture = CultureInfo.GetCultureInfo("en");
			return new() { Title = value.Name, Time = value.Time };
		}
	}

	private sealed class QuakeSpeaker : IContextedGenerator<Quake, ITTSMessageGeneratorContext, TTSEntry> {
		/// <summary>
		/// Copies the culture it is given into the entry and uses priority 0. The recorded entries
		/// therefore show which cultures the engine asked for, and any priority they carry comes
		/// from the engine's offset.
		/// </summary>
		public TTSEntry Generate(Quake value, ITTSMessageGeneratorContext context, ref CultureInfo culture) => new(culture, value.Name, value.Name, 0, "eq");
	}

	/// <summary>
	/// Caps a wait at 10 seconds, so a missing event fails the test with a TimeoutException instead
	/// of hanging it.
	/// </summary>
	private static async Task<T> Within<T>(Task<T> task) => await task.WaitAsync(TimeSpan.FromSeconds(10));

	[Fact]
	public async Task AFailingWorkerShowsInItsStatusAndAsAReport() {
		using var engine = new CoreWorker(new RecordingTTSWorker());
		var failure = new InvalidOperationException("feed broke");
		var worker = new ScriptedWorker(failure);
		var reported = new TaskCompletionSource<ReportViewModel>();
		engine.Reported += (_, vm) => reported.TrySetResult(vm);
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);

		// A fatal failure reaches listeners as a report. Its title is the exception's message and
		// its source is the worker's name.
		var report = await Within(reported.Task);
		cts.Cancel();

		Assert.Equal("feed broke", report.Title);
		Assert.Equal("scripted", report.Source);
		// The report's only unit key pairs the worker with the exact exception instance.
		Assert.Equal(new WorkerUnitKey(worker, failure), Assert.Single(report.UnitKeys));
		var status = engine.Status[worker];
		Assert.Same(failure, status.FatalException);
		// The non-fatal IOException is the only entry in Exceptions, while the fatal one is kept
		// in FatalException instead.
		Assert.IsType<IOException>(Assert.Single(status.Exceptions));
		Assert.False(status.IsConnected);
	}

	[Fact]
	public async Task ModelsWithAGeneratorAreReportedOthersAreSkippedAndStopWorkerStops() {
		using var engine = new CoreWorker(new RecordingTTSWorker());
		engine.RegisterViewModelGenerator(new QuakeGenerator());
		// No generator is registered for a string, so that model is skipped and only the Quake
		// becomes a report.
		var worker = new ScriptedWorker(null, "no generator for a string", new Quake("Test quake"));
		var reports = new List<ReportViewModel>();
		engine.Reported += (_, vm) => reports.Add(vm);
		engine.AddWorker(worker);
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);
		while (!engine.Status[worker].IsWorking || reports.Count == 0) await Task.Delay(10);

		// Stops only this worker; the engine keeps running until the token is cancelled.
		engine.StopWorker(worker, false);
		await worker.Cancelled.Task.WaitAsync(TimeSpan.FromSeconds(10));
		while (engine.Status[worker].IsWorking) await Task.Delay(10);
		cts.Cancel();

		var report = Assert.Single(reports);
		Assert.Equal("Test quake", report.Title);
		Assert.Equal(new Quake("Test quake"), report.Model);
		Assert.Equal("en", report.Culture.Name);
		// The generator set no issue time, so the engine must have stamped it.
		Assert.NotEqual(default, report.UtcIssueTime);
		// A worker that was stopped has no fatal exception recorded.
		Assert.Null(engine.Status[worker].FatalException);
	}

	[Fact]
	public async Task EachLanguageIsSpokenOnceWithItsPriorityOffset() {
		var tts = new RecordingTTSWorker();
		// With this set, en-US and en-GB count as the same language.
		using var engine = new CoreWorker(tts) { IgnoreLanguageVariant = true };
		engine.RegisterTTSMessageGenerator(new QuakeSpeaker());
		engine.SetTTSCultures(new[] { "en-US", "en-GB", "de-DE", "fr-FR" }.Select((c, i) => new TTSCultureConfig(CultureInfo.GetCultureInfo(c)) { PriorityOffset = i }));
		// German is treated as identical to English, so a German entry is not spoken once an
		// English one is.
		engine.SetIdenticalCultures([("de", "en")]);
		engine.AddWorker(new ScriptedWorker(null, new Quake("Test quake")));
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);
		// Polls for at most 500 × 10 ms, which is 5 seconds, until two entries arrive.
		for (var i = 0; i < 500 && tts.Entries.Count < 2; i++) await Task.Delay(10);
		cts.Cancel();

		// en-US (index 0) is spoken with priority 0 + 0 = 0. en-GB is dropped as a variant of en,
		// and de-DE as identical to en. fr-FR is spoken with its offset of 3 added to 0.
		Assert.Equal([("en-US", 0), ("fr-FR", 3)], tts.Entries.Select(e => (e.Culture.Name, e.Priority)));
	}

	private sealed class LateReportFilter : ITTSMessageGeneratorContext {
		/// <summary>
		/// Entries whose time lies more than this many minutes from now are not spoken.
		/// </summary>
		public TimeSpan NowcastWarningDelayTolerance => TimeSpan.FromMinutes(60);
		public bool NameLocation(double lat, double lon, CultureInfo localCulture, ref CultureInfo targetCulture, out string name) {
			name = null!;
			// Names no location, so the speaker's output depends only on the model.
			return false;
		}
	}

	[Fact]
	public async Task AReportTooFarFromNowIsShownButNotSpoken() {
		var tts = new RecordingTTSWorker();
		using var engine = new CoreWorker(tts) { TTSMessageGeneratorContext = new LateReportFilter() };
		engine.RegisterViewModelGenerator(new QuakeGenerator());
		engine.RegisterTTSMessageGenerator(new QuakeSpeaker());
		engine.SetTTSCultures([new(CultureInfo.GetCultureInfo("en-US"))]);
		var reports = new List<ReportViewModel>();
		engine.Reported += (_, vm) => reports.Add(vm);
		// Three quakes: two hours before now, at now, and two hours after now.
		engine.AddWorker(new ScriptedWorker(null, new Quake("Late", DateTimeOffset.UtcNow.AddHours(-2)), new Quake("Now", DateTimeOffset.UtcNow), new Quake("Ahead", DateTimeOffset.UtcNow.AddHours(2))));
		using var cts = new CancellationTokenSource();
		_ = engine.RunAsync(cts.Token);
		for (var i = 0; i < 500 && reports.Count < 3; i++) await Task.Delay(10);
		cts.Cancel();

		// Every report is shown whatever its time.
		Assert.Equal(["Late", "Now", "Ahead"], reports.Select(r => r.Title));
		// Only "Now" falls within the 60-minute tolerance; the quakes 2 hours away on either side
		// are not spoken.
		Assert.Equal("Now", Assert.Single(tts.Entries).Title);
	}
}
