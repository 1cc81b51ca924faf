using Pellaren.EEW.Colors;
using Pellaren.EEW.Report;
using Pellaren.EEW.TTS;
using System;
using System.Globalization;
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text.Json;

namespace Pellaren.EEW.Core {
	/// <summary>
	/// The engine: runs the source workers, turns each model they receive into a report through
	/// the generator registered for its type, and into spoken entries for each configured
	/// language, and keeps each worker's status. A worker that fails is shown as a report of its
	/// own, keyed by <see cref="WorkerUnitKey"/>.
	/// </summary>
	public partial class CoreWorker : IDisposable {
		private sealed class WorkerEntry(WorkerStatus status) {
			public WorkerStatus Status { get; } = status;
			public bool Enabled { get; set; } = true;
			public CancellationTokenSource? Cancellation { get; set; }
		}

		private readonly ITTSWorker _tts;
		private readonly ContextedGeneratorManager<IRVMGeneratorContext, ReportViewModel> _rvmGenerators = new();
		private readonly ContextedGeneratorManager<ITTSMessageGeneratorContext, TTSEntry> _ttsGenerators = new();
		/// <summary>
		/// Also the lock for the workers' run state.
		/// </summary>
		private readonly Dictionary<ISourceWorker, WorkerEntry> _workers = [];
		private CancellationToken? _runToken;
		private IReadOnlyList<TTSCultureConfig> _ttsCultures = [];
		private IReadOnlyDictionary<string, IReadOnlyCollection<string>> _identicalCultures = new Dictionary<string, IReadOnlyCollection<string>>();

		public CoreWorker(ITTSWorker tts) {
			_tts = tts;
		}

		public IRVMGeneratorContext RVMGeneratorContext { get; set; } = EmptyRVMGeneratorContext.Instance;
		public ITTSMessageGeneratorContext TTSMessageGeneratorContext { get; set; } = EmptyTTSMessageGeneratorContext.Instance;
		/// <summary>
		/// The language of reports; the invariant culture leaves it to each source.
		/// </summary>
		public CultureInfo RVMCulture { get; set; } = CultureInfo.InvariantCulture;
		/// <summary>
		/// Whether spoken entries whose languages differ only in variant (en-US and en-GB) count as
		/// one language.
		/// </summary>
		public bool IgnoreLanguageVariant { get; set; }

		public event EventHandler<ReportViewModel>? Reported;

		public IReadOnlyDictionary<ISourceWorker, WorkerStatus> Status {
			get {
				lock (_workers) return _workers.ToDictionary(p => p.Key, p => p.Value.Status);
			}
		}

		public void RegisterViewModelGenerator(IContextedGenerator<IRVMGeneratorContext, ReportViewModel> generator) => _rvmGenerators.Register(generator);
		public void RegisterTTSMessageGenerator(IContextedGenerator<ITTSMessageGeneratorContext, TTSEntry> generator) => _ttsGenerators.Register(generator);

		public void SetTTSCultures(IEnumerable<TTSCultureConfig> cultures) => _ttsCultures = cultures.ToList();

		/// <summary>
		/// Pairs of languages whose spoken entries count as one language.
		/// </summary>
		public void SetIdenticalCultures(IEnumerable<(string, string)> pairs) {
			_identicalCultures = pairs.SelectMany(p => new[] { p, (p.Item2, p.Item1) })
				.GroupBy(p => p.Item1)
				.ToDictionary(g => g.Key, IReadOnlyCollection<string> (g) => g.Select(p => p.Item2).ToList());
		}

		/// <summary>
		/// Adds a worker, started at once when the engine runs.
		/// </summary>
		public void AddWorker(ISourceWorker worker) {
			lock (_workers) {
				if (_workers.ContainsKey(worker)) return;
				_workers.Add(worker, new(new()));
				worker.Received += OnReceived;
				worker.Heartbeat += OnHeartbeat;
				worker.ErrorEmitted += OnErrorEmitted;
				if (_runToken is CancellationToken token) Run(worker, _workers[worker], token);
			}
		}

		public void StartWorker(ISourceWorker worker) {
			lock (_workers) {
				if (!_workers.TryGetValue(worker, out var entry)) return;
				entry.Enabled = true;
				if (_runToken is CancellationToken token) Run(worker, entry, token);
			}
		}

		/// <summary>
		/// Stops a worker; a removed worker leaves the status too.
		/// </summary>
		public void StopWorker(ISourceWorker worker, bool remove) {
			lock (_workers) {
				if (!_workers.TryGetValue(worker, out var entry)) return;
				entry.Enabled = false;
				entry.Cancellation?.Cancel();
				entry.Cancellation = null;
				if (!remove) return;
				_workers.Remove(worker);
				worker.Received -= OnReceived;
				worker.Heartbeat -= OnHeartbeat;
				worker.ErrorEmitted -= OnErrorEmitted;
			}
		}

		/// <summary>
		/// Runs every enabled worker until cancelled, then stops them.
		/// </summary>
		public async Task RunAsync(CancellationToken cancellationToken) {
			lock (_workers) {
				_runToken = cancellationToken;
				foreach (var (worker, entry) in _workers) {
					if (entry.Enabled) Run(worker, entry, cancellationToken);
				}
			}
			try {
				await Task.Delay(Timeout.Infinite, cancellationToken).ConfigureAwait(false);
			}
			catch (OperationCanceledException) { }
			lock (_workers) {
				_runToken = null;
				foreach (var entry in _workers.Values) {
					entry.Cancellation?.Cancel();
					entry.Cancellation = null;
				}
			}
		}

		/// <summary>
		/// Starts the worker unless it runs already. Called with the lock held.
		/// </summary>
		private void Run(ISourceWorker worker, WorkerEntry entry, CancellationToken engineToken) {
			if (entry.Cancellation != null) return;
			var cts = entry.Cancellation = CancellationTokenSource.CreateLinkedTokenSource(engineToken);
			entry.Status.IsWorking = true;
			Task.Run(async () => {
				try {
					await worker.RunAsync(cts.Token).ConfigureAwait(false);
				}
				catch (OperationCanceledException) when (cts.IsCancellationRequested) { }
				catch (Exception ex) {
					entry.Status.FatalException = ex;
					ReportFailure(worker, ex);
				}
				finally {
					lock (_workers) {
						// A worker started again before this run ended keeps its new state.
						if (entry.Cancellation == cts || entry.Cancellation == null) {
							entry.Cancellation = null;
							entry.Status.IsConnected = false;
							entry.Status.IsWorking = false;
						}
					}
					cts.Dispose();
				}
			});
		}

		private WorkerStatus? StatusOf(object worker) {
			lock (_workers) return worker is ISourceWorker w && _workers.TryGetValue(w, out var entry) ? entry.Status : null;
		}

		private void OnHeartbeat(object sender, Heartbeat heartbeat) {
			if (StatusOf(sender) is { } status) status.IsConnected = true;
		}

		/// <summary>
		/// A network error also marks the worker as disconnected.
		/// </summary>
		private void OnErrorEmitted(object sender, Exception ex) {
			if (StatusOf(sender) is not { } status) return;
			if (ex is HttpRequestException or WebSocketException or SocketException or IOException or TimeoutException) {
				status.IsConnected = false;
				status.NetworkException = ex;
			}
			lock (status.m_exceptions) status.m_exceptions.Add(ex);
		}

		private void OnReceived(object sender, object model) {
			ReportViewModel? vm;
			var culture = RVMCulture;
			try {
				vm = _rvmGenerators.TryGenerate(model, RVMGeneratorContext, ref culture);
				if (vm != null) {
					vm.Model = model;
					vm.Culture = culture;
					vm.UtcIssueTime = DateTime.UtcNow;
					Report(vm);
				}
				// A report whose time is too far from now (late, or from a wrong clock) is not spoken.
				if (vm?.Time is not DateTimeOffset time || (DateTimeOffset.UtcNow - time).Duration() <= TTSMessageGeneratorContext.NowcastWarningDelayTolerance)
					Speak(model);
			}
			catch (Exception ex) {
				OnErrorEmitted(sender, ex);
			}
		}

		/// <summary>
		/// Makes one entry for each configured language, skipping an entry whose language was
		/// spoken already.
		/// </summary>
		private void Speak(object model) {
			var spoken = new List<CultureInfo>();
			foreach (var config in _ttsCultures) {
				var culture = config.Culture;
				var entry = _ttsGenerators.TryGenerate(model, TTSMessageGeneratorContext, ref culture);
				if (entry == null || spoken.Any(c => IsSameLanguage(c, entry.Culture))) continue;
				spoken.Add(entry.Culture);
				entry.Priority += config.PriorityOffset;
				_tts.PushEntry(entry);
			}
		}

		private bool IsSameLanguage(CultureInfo a, CultureInfo b) =>
			CultureHelpers.IsMatchedCultures(_identicalCultures, a, b)
			|| CultureHelpers.IsMatchedCultures(_identicalCultures, b, a)
			|| IgnoreLanguageVariant && a.TwoLetterISOLanguageName == b.TwoLetterISOLanguageName;

		private void ReportFailure(ISourceWorker worker, Exception ex) {
			CultureInfo? culture = RVMCulture;
			var vm = new ReportViewModel {
				Title = ex.Message,
				Source = worker.GetName(ref culture),
				Culture = culture,
				UtcIssueTime = DateTime.UtcNow,
				Model = ex,
			};
			vm.GroupKeys.Add(new WorkerUnitKey(worker, ex));
			Report(vm);
		}

		/// <summary>
		/// Raises Reported; subclasses see every report here.
		/// </summary>
		protected virtual void Report(ReportViewModel model) => Reported?.Invoke(this, model);

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			if (!disposing) return;
			lock (_workers) {
				foreach (var worker in _workers.Keys.ToList()) StopWorker(worker, true);
			}
		}
	}
}
