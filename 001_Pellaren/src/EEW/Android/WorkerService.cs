/*
 * Runs the app's long-lived Android foreground service. It builds event source workers from shared
 * preferences, feeds their reports through a core worker, and republishes reports and report
 * groups to bound clients. OnCreate wires things in a fixed order: notification, TTS worker, core
 * worker, generators, Configure, event handlers, then a gateway check whose success sets _verified
 * and starts the core worker, the ongoing report manager and a recurring re-check. Each preference
 * change goes back through Configure, which updates display and voice cultures and rebuilds,
 * stops, restarts or re-filters only the workers tied to the changed key. Reports flow from the
 * core worker into OnReported, which fans them to the grouper, the ongoing report manager and the
 * report list, and the grouper's changes return through OnGroupUpdated and OnGroupRemoved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.EEW.BMKGOpenData;
using Pellaren.EEW.BMKGOpenData.TTS;
using Pellaren.EEW.CWAOpenData;
using Pellaren.EEW.CWAOpenData.Model;
using Pellaren.EEW.CWAOpenData.TTS;
using Pellaren.EEW.Core;
using Pellaren.EEW.EMSC;
using Pellaren.EEW.FANStudio;
using Pellaren.EEW.FANStudio.TTS;
using Pellaren.EEW.GeoNet;
using Pellaren.EEW.GeoNet.TTS;
using Pellaren.EEW.GlobalQuake;
using Pellaren.EEW.JMAAtom;
using Pellaren.EEW.JMAAtom.TTS;
using Pellaren.EEW.NOAA;
using Pellaren.EEW.NOAA.TTS;
using Pellaren.EEW.NowQuakeCENCInt;
using Pellaren.EEW.NowQuakeCENCInt.TTS;
using Pellaren.EEW.QuakeML;
using Pellaren.EEW.Report;
using Pellaren.EEW.TTS;
using Pellaren.EEW.UpdateChecker;
using Pellaren.EEW.USGS;
using Pellaren.EEW.Wolfx;
using Pellaren.EEW.Wolfx.Model;
using Pellaren.EEW.Wolfx.TTS;
using global::Android.App;
using global::Android.Content;
using global::Android.Content.PM;
using global::Android.OS;
using AndroidX.Core.App;
using AndroidX.Preference;

namespace Pellaren.EEW.Android {

	/// <summary>
	/// Registered as a non-exported data-sync foreground service under a fixed Java name, so other
	/// apps cannot start or bind it.
	/// </summary>
	[Service(
		Name = "world.pellaren.eew.WorkerService",
		Exported = false,
		ForegroundServiceType = ForegroundService.TypeDataSync
	)]
	internal sealed class WorkerService : Service, ISharedPreferencesOnSharedPreferenceChangeListener {
		/// <summary>
		/// Points at the single live service; the constructor sets it and OnDestroy clears it only
		/// if it still refers to this instance.
		/// </summary>
		public static WorkerService Instance { get; private set; }
		/// <summary>
		/// One token source for the verification loop, the core worker run and the ongoing report
		/// manager run; ScheduledGatewayVerify cancels it itself once verification finally fails.
		/// </summary>
		private readonly CancellationTokenSource _cts = new();
		private const int _notificationId = 1;
		/// <summary>
		/// Static and filled from resources in OnCreate before the first notification is built;
		/// BuildNotification reads it on every call.
		/// </summary>
		private static string _notificationTitle;
		private NotificationManager _ntfMgr;

		private CoreWorker _worker;
		private ReportGrouper _grouper;
		private TTSWorker _tts;
		private readonly WorkerBinder _binder;
		/// <summary>
		/// Every report received since start, in arrival order; it is also the lock object that
		/// keeps additions and the replay for new Reported subscribers from interleaving.
		/// </summary>
		private readonly List<ReportViewModel> _reports = new();
		private readonly OngoingReportManager _ongoingReportManager = new();
		/// <summary>
		/// Current report groups; also the lock object for group changes and for replays to new
		/// GroupUpdated subscribers.
		/// </summary>
		private readonly ReportGroupCollection _groups = new();

		/// <summary>
		/// Each source field stays null until its source is first enabled and afterwards keeps the
		/// instance even while stopped, so ShouldBuildWorker can restart it instead of adding a
		/// duplicate.
		/// </summary>
		private WolfxWorker _wolfxWorker;
		private JMAAtomWorker _jmaWorker;
		private FANStudioAllWorker _fanStudioWorker;
		private NowQuakeCENCIntWorker _nowQuakeCENCIntWorker;
		private CWAReportWorker<Tsunami> _cwa14Worker;
		private CWAReportWorker<Earthquake> _cwa15Worker;
		private CWAReportWorker<Earthquake> _cwa16Worker;
		private BMKGOpenDataWorker _bmkgWorker;
		private GeoNetWorker _geonetWorker;
		private EMSCRealTimeWorker _emscWorker;
		private GlobalQuakeWorker _gqWorker;
		private NOAAAtomWorker _ntwcWorker;
		private NOAAAtomWorker _ptwcWorker;
		private UpdateCheckerWorker _updateChecker;
		private USGSWorker _usgsWorker;
		/// <summary>
		/// Kept so BuildWolfxWorkerFilter can push the raw-location preference into both
		/// generators; they are assigned during registration in OnCreate, which has to run before
		/// the first Configure.
		/// </summary>
		private Wolfx.CENCEarthquakeRVMGenerator _cencEarthquakeRVMGenerator;
		private Wolfx.TTS.CENCEarthquakeTTSMessageGenerator _cencEarthquakeTTSMessageGenerator;

		public WorkerService() {
			// A second construction while an instance is registered throws, so only one service
			// object exists until OnDestroy resets Instance.
			if (Instance != null) throw new InvalidOperationException("Worker service already started.");
			Instance = this;
			_binder = new(this);
		}
		/// <summary>
		/// Cancels the background loops before releasing the TTS worker, core worker, ongoing
		/// report manager and binder; the null checks cover disposal before OnCreate ran.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (disposing) {
				_cts.Cancel();
				_cts.Dispose();
				_tts?.Dispose();
				_worker?.Dispose();
				_ongoingReportManager.Dispose();
				_binder.Dispose();
			}
		}
		public override IBinder OnBind(Intent intent) {
			return _binder;
		}
		/// <summary>
		/// Hands bound clients a direct reference to the running service so they can read Status,
		/// start or stop workers and subscribe to events.
		/// </summary>
		public sealed class WorkerBinder(WorkerService service) : Binder {
			private WorkerService _service = service;
			public WorkerService Service { get => _service; }
		}

		/// <summary>
		/// Live status per source worker as kept by the core worker; it needs OnCreate to have
		/// created _worker.
		/// </summary>
		public IReadOnlyDictionary<ISourceWorker, WorkerStatus> Status =>
			_worker.Status;
		/// <summary>
		/// Ignored until the gateway check has succeeded, so clients cannot start sources while
		/// unverified; StopWorker below works at any time.
		/// </summary>
		public void StartWorker(ISourceWorker worker) {
			if (_verified) _worker.StartWorker(worker);
		}
		public void StopWorker(ISourceWorker worker) {
			_worker.StopWorker(worker, false);
		}

		private CollectionChangedHandler<ReportViewModel> m_reported;
		/// <summary>
		/// Adding a handler first replays every stored report to it as Existing and then subscribes
		/// it, all under the list lock that OnReported also holds, so the handler sees each report
		/// once. A null handler is ignored.
		/// </summary>
		public event CollectionChangedHandler<ReportViewModel> Reported {
			add {
				if (value == null) return;
				lock (_reports) {
					foreach (var i in _reports)
						value(i, CollectionChangeAction.Existing);
					m_reported += value;
				}
			}
			remove {
				m_reported -= value;
			}
		}
		/// <summary>
		/// Subscriptions pass straight to the ongoing report manager, which raises its own changes.
		/// </summary>
		public event CollectionChangedHandler<ReportViewModel> OngoingReported {
			add {
				_ongoingReportManager.Changed += value;
			}
			remove {
				_ongoingReportManager.Changed -= value;
			}
		}
		private CollectionChangedHandler<ReportGroup> m_groupUpdated;
		/// <summary>
		/// Same replay-then-subscribe pattern as Reported, over the current groups instead of the
		/// report history.
		/// </summary>
		public event CollectionChangedHandler<ReportGroup> GroupUpdated {
			add {
				if (value == null) return;
				lock (_groups) {
					foreach (var i in _groups)
						value(i, CollectionChangeAction.Existing);
					m_groupUpdated += value;
				}
			}
			remove {
				m_groupUpdated -= value;
			}
		}
		/// <summary>
		/// A version report other than the null version stores the newer version name in shared
		/// settings, then is handled like any other report. Grouping and ongoing tracking run
		/// before the report is stored and announced.
		/// </summary>
		private void OnReported(object sender, ReportViewModel model) {
			if (model.Model is VersionInfo c and not NullVersionInfo)
				SharedSettings.Instance.NewVersionName = c.Name;
			_grouper.Report(model);
			_ongoingReportManager.Report(model);
			lock (_reports) {
				_reports.Add(model);
				m_reported?.Invoke(model, CollectionChangeAction.Add);
			}
		}
		/// <summary>
		/// An equal group already held is removed first, so subscribers get Remove then Add for an
		/// update and only Add for a new group.
		/// </summary>
		private void OnGroupUpdated(object sender, ReportGroup group) {
			lock (_groups) {
				if (_groups.Remove(group))
					m_groupUpdated?.Invoke(group, CollectionChangeAction.Remove);
				_groups.Add(group);
				m_groupUpdated?.Invoke(group, CollectionChangeAction.Add);
			}
		}
		/// <summary>
		/// Announces a removal only when the group was actually held.
		/// </summary>
		private void OnGroupRemoved(object sender, ReportGroup group) {
			lock (_groups) {
				if (_groups.Remove(group))
					m_groupUpdated?.Invoke(group, CollectionChangeAction.Remove);
			}
		}
		/// <summary>
		/// Order matters: generators are registered before Configure because the Wolfx filter
		/// writes into two of them, and Configure with no key builds every enabled worker before
		/// the gateway check has even started.
		/// </summary>
		public override void OnCreate() {
			base.OnCreate();
			_ntfMgr = GetSystemService(NotificationService) as NotificationManager
				?? throw new InvalidOperationException("Unable to get notification service");
			_notificationTitle = Resources?.GetString(Resource.String.notification_workerservice_title);

			// Posted with empty text before any worker exists.
			StartForeground(_notificationId, BuildNotification(""));

			_tts = new TTSWorker(ApplicationContext, Assets);
			_worker = new(_tts)
			{
				RVMGeneratorContext = SharedSettings.Instance,
				TTSMessageGeneratorContext = SharedSettings.Instance,
			};
			_grouper = new();
			RegisterViewModelGenerators(_worker);
			RegisterTTSMessageGenerators(_worker);

			// Registering this service as listener routes every later preference change through
			// OnSharedPreferenceChanged into Configure with the changed key.
			var prefs = PreferenceManager.GetDefaultSharedPreferences(ApplicationContext);
			PreferenceManager.GetDefaultSharedPreferences(ApplicationContext).RegisterOnSharedPreferenceChangeListener(this);
			Configure(prefs);

			// Handlers are attached after the initial build; reports then flow core worker,
			// OnReported, grouper, OnGroupUpdated or OnGroupRemoved.
			_worker.Reported += OnReported;
			_grouper.GroupUpdated += OnGroupUpdated;
			_grouper.GroupRemoved += OnGroupRemoved;
			// The gateway check runs off the main thread. On failure its message is shown as a
			// report title and _verified stays false, so StartWorker and keyed worker changes stay
			// inert and the core worker is not started. On success the flag is set and the core
			// worker, ongoing report manager and periodic re-check are started.
			Task.Run(() => GatewayVerify(_cts.Token)).ContinueWith(task => {
				if (task.IsFaulted) {
					OnReported(this, new() { Title = task.Exception!.Message });
					return;
				}
				_verified = true;
				Task.Run(() => ScheduledGatewayVerify(_cts, _cts.Token));
				Task.Run(() => _worker.RunAsync(_cts.Token));
				Task.Run(() => _ongoingReportManager.RunAsync(_cts.Token));
			}, TaskScheduler.Current);
		}
		/// <summary>
		/// Sticky asks the system to recreate the service after it is killed; the intent itself is
		/// not used.
		/// </summary>
		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) {
			return StartCommandResult.Sticky;
		}
		/// <summary>
		/// Clears the singleton only if it still points here, cancels the loops and removes the
		/// foreground notification, using the flags overload from API 24 and the boolean overload
		/// below that.
		/// </summary>
		public override void OnDestroy() {
			base.OnDestroy();
			if (Instance == this) Instance = null;
			_cts.Cancel();
			_tts?.Dispose();
			if (OperatingSystem.IsAndroidVersionAtLeast(24))
				StopForeground(StopForegroundFlags.Remove);
			else
				StopForeground(true);
			StopSelf();
		}

		/// <summary>
		/// Runs on start with a null key and again for each event_sources_ key. For every source,
		/// ShouldBuildWorker decides whether to build, restart, stop or leave it; new instances are
		/// stored in their field and added to the core worker. The update checker is built only on
		/// the first pass.
		/// </summary>
		private void BuildWorkers(string modified, ISharedPreferences pref) {
			// Read once and passed to _cwa14Worker, _cwa15Worker and _cwa16Worker; an empty string
			// is used when no token is set.
			string bearerToken = pref.GetString("event_sources_cwa_token", "");

			// Wolfx
			if (ShouldBuildWorker(pref, "event_sources_wolfx_enabled", true, modified, _wolfxWorker))
				_worker.AddWorker(_wolfxWorker = BuildWolfxWorkerFilter(
					new(new("wss://ws-api.wolfx.jp/all_eew")), pref));

			// JMA Atom
			if (ShouldBuildWorker(pref, "event_sources_jma_enabled", true, modified, _jmaWorker))
				_worker.AddWorker(_jmaWorker = BuildJMAAtomWorkerFilter(
					new(new("https://www.data.jma.go.jp/developer/xml/feed/eqvol.xml")), pref));

			// FAN STUDIO
			if (ShouldBuildWorker(pref, "event_sources_fan_studio_enabled", false, modified, _fanStudioWorker))
				_worker.AddWorker(_fanStudioWorker = BuildFANStudioWorkerFilter(
					new(new("wss://ws.fanstudio.tech/all")), pref));

			// NowQuake CENC Int.
			if (ShouldBuildWorker(pref, "event_sources_nowquake_cencint_enabled", false, modified, _nowQuakeCENCIntWorker))
				_worker.AddWorker(_nowQuakeCENCIntWorker = new(new("wss://api-cencint-public.nowquake.cn/websocket")));

			// CWA Open Data A0014-001
			if (ShouldBuildWorker(
					pref.GetBoolean("event_sources_cwa_e_a0014_001", false),
					modified == "event_sources_cwa_e_a0014_001" || modified == "event_sources_cwa_token",
					_cwa14Worker,
					modified == "event_sources_cwa_token"))
				_worker.AddWorker(_cwa14Worker = new(
					new("https://opendata.cwa.gov.tw/api/v1/rest/datastore/E-A0014-001"),
					bearerToken, 1440, 17280));

			// CWA Open Data A0015-001
			if (ShouldBuildWorker(
					pref.GetBoolean("event_sources_cwa_e_a0015_001", false),
					modified == "event_sources_cwa_e_a0015_001" || modified == "event_sources_cwa_token",
					_cwa15Worker,
					modified == "event_sources_cwa_token"))
				_worker.AddWorker(_cwa15Worker = new(
					new("https://opendata.cwa.gov.tw/api/v1/rest/datastore/E-A0015-001"),
					bearerToken, 10, 1440));

			// CWA Open Data A0016-001
			if (ShouldBuildWorker(
					pref.GetBoolean("event_sources_cwa_e_a0016_001", false),
					modified == "event_sources_cwa_e_a0016_001" || modified == "event_sources_cwa_token",
					_cwa16Worker,
					modified == "event_sources_cwa_token"))
				_worker.AddWorker(_cwa16Worker = new(
					new("https://opendata.cwa.gov.tw/api/v1/rest/datastore/E-A0016-001"),
					bearerToken, 10, 1440));

			// BMKG Open Data
			if (ShouldBuildWorker(pref, "event_sources_bmkg_enabled", false, modified, _bmkgWorker))
				_worker.AddWorker(_bmkgWorker = BuildBMKGOpenDataWorkerUris(
					new(new("https://data.bmkg.go.id/DataMKG/TEWS/autogempa.json")), pref));

			// EMSC RealTime
			if (ShouldBuildWorker(pref, "event_sources_emsc_enabled", false, modified, _emscWorker))
				_worker.AddWorker(_emscWorker = new(new(
					"wss://www.seismicportal.eu/standing_order/websocket")));

			// GeoNet
			if (ShouldBuildWorker(pref, "event_sources_geonet_enabled", false, modified, _geonetWorker))
				_worker.AddWorker(_geonetWorker = BuildGeoNetWorker(new(
					new("https://api.geonet.org.nz/quake"),
					new("https://api.geonet.org.nz/quake/history/index"),
					new("https://api.geonet.org.nz/intensity/strong/processed/index")),
					pref));

			// USGS
			if (ShouldBuildWorker(
					pref.GetBoolean("event_sources_usgs_enabled", false),
					modified == "event_sources_usgs_enabled" || modified == "event_sources_usgs_geojson",
					_usgsWorker,
					modified == "event_sources_usgs_geojson"))
				_worker.AddWorker(_usgsWorker = BuildUSGSWorker(!pref.GetBoolean("event_sources_usgs_geojson", true) ?
					new USGSQuakeMLWorker(new("https://earthquake.usgs.gov/earthquakes/feed/v1.0/quakeml.php")) :
					new USGSGeoJSONWorker(new("https://earthquake.usgs.gov/earthquakes/feed/v1.0/geojson.php")),
					pref));

			// NOAA NTWC
			if (ShouldBuildWorker(pref, "event_sources_noaa_ntwc", false, modified, _ntwcWorker))
				_worker.AddWorker(_ntwcWorker = new(
					new("https://www.tsunami.gov/events/xml/PAAQAtom.xml"),
					new("https://www.tsunami.gov/"),
					new("/php/esri.php?e=t", UriKind.Relative),
					"PAAQ", true));

			// NOAA PTWC
			if (ShouldBuildWorker(pref, "event_sources_noaa_ptwc", false, modified, _ptwcWorker))
				_worker.AddWorker(_ptwcWorker = new(
					new("https://www.tsunami.gov/events/xml/PHEBAtom.xml"),
					new("https://www.tsunami.gov/"),
					new("/php/esri.php?e=t", UriKind.Relative),
					"PHEB", true));

			// GlobalQuake
			string gqHost = pref.GetString("event_sources_globalquake_host", "");
			// The port falls back to 38000 when unset; a value that does not parse makes the
			// source count as disabled. Example: host set and port "abc" gives false, so an
			// existing worker is stopped when the port key was the one changed.
			bool gqPortSuccess = int.TryParse(
				pref.GetString("event_sources_globalquake_port", "38000"),
				CultureInfo.InvariantCulture,
				out int gqPort);
			// Uses forceRestart because host and port go into the constructor, so an edit to
			// either needs a new instance.
			if (ShouldBuildWorker(
					!string.IsNullOrWhiteSpace(gqHost) & gqPortSuccess,
					modified == "event_sources_globalquake_host" || modified == "event_sources_globalquake_port",
					_gqWorker, true))
				_worker.AddWorker(_gqWorker = new(gqHost, gqPort));

			// Update checker
			if (_updateChecker == null)
				_worker.AddWorker(_updateChecker = new(typeof(WorkerService).Assembly.GetName().Version?.ToString(3) ?? "", "android"));

			// Raised after every pass, including passes that changed nothing.
			WorkerBuilded?.Invoke(this, EventArgs.Empty);
		}
		public event EventHandler WorkerBuilded;
		/// <summary>
		/// Fires for each changed key and hands it to Configure so only the affected settings are
		/// recomputed.
		/// </summary>
		public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key) {
			Configure(sharedPreferences, key);
		}
		/// <summary>
		/// With a null key every section is applied; otherwise only the sections whose prefix
		/// matches. ConfigureWorkers is called in every case and decides itself whether the key
		/// concerns it.
		/// </summary>
		private void Configure(ISharedPreferences pref, string modified = null) {
			if (modified == null || modified.StartsWith("info_language_", StringComparison.Ordinal)) {
				// Using the source language sets the invariant culture; otherwise the primary
				// choice, defaulting to "und", is looked up and an invariant result falls back to
				// the current UI culture.
				if (pref.GetBoolean("info_language_use_source", false)) {
					_worker.RVMCulture = CultureInfo.InvariantCulture;
				}
				else {
					var culture = SharedCultures.Get(pref.GetString("info_language_primary", "und")!);
					_worker.RVMCulture = culture.Equals(CultureInfo.InvariantCulture)
						? SharedCultures.CurrentUICulture : culture;
				}
			}
			if (modified == null || modified.StartsWith("voice_language_", StringComparison.Ordinal)) {
				// Builds the voice list as primary then invariant, reversed when the source should
				// come first. Example: both enabled, source first and prioritize first on gives
				// [invariant, primary with PriorityOffset 1].
				var ttsCultures = new List<TTSCultureConfig>();
				if (pref.GetBoolean("voice_language_enable_primary", true))
					ttsCultures.Add(new(ToCulture(pref.GetString("voice_language_primary", "und"))));
				if (pref.GetBoolean("voice_language_enable_source", false))
					ttsCultures.Add(new(CultureInfo.InvariantCulture));
				if (pref.GetBoolean("voice_language_source_first", false))
					ttsCultures.Reverse();
				if (pref.GetBoolean("voice_language_prioritize_first", true) && ttsCultures.Count > 1)
					ttsCultures[1].PriorityOffset = 1;
				_worker.SetTTSCultures(ttsCultures);
				_worker.IgnoreLanguageVariant = pref.GetBoolean("voice_language_ignore_variant", true);
				// Each stored pair is one comma-separated string split into a tuple, so "a,b"
				// becomes ("a", "b"); the resource array supplies the defaults when the preference
				// is unset.
				_worker.SetIdenticalCultures(pref.GetStringSet(
						"voice_language_identical_language_pairs",
						Resources.GetStringArray(Resource.Array.default_lang_identical_language_pairs))
					.Select(i => { var s = i.Split(','); return (s[0], s[1]); }));
			}
			ConfigureWorkers(pref, modified);
		}

		#region Forward service

		/// <summary>
		/// Set only after a successful gateway check and cleared when the periodic check finally
		/// gives up; gates StartWorker and every keyed worker reconfiguration.
		/// </summary>
		private bool _verified;

		/// <summary>
		/// Creates the low-importance channel on each call on API 26+, then builds an ongoing
		/// notification that opens MainActivity, with the pending intent marked immutable from API
		/// 23.
		/// </summary>
		private Notification BuildNotification(string text) {
			if (OperatingSystem.IsAndroidVersionAtLeast(26)) {
				// Create the notification channel, but only on API 26+ because
				// the NotificationChannel class is new and not in the support library
				using var channel = new NotificationChannel("worker", Resources.GetString(Resource.String.notification_workerservice_channel), NotificationImportance.Low);
				_ntfMgr.CreateNotificationChannel(channel);
			}

			using var builder = new NotificationCompat.Builder(this, "worker");
			using var intent = new Intent(this, typeof(MainActivity));
			using var pendingIntent = OperatingSystem.IsAndroidVersionAtLeast(23) ?
				PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.Immutable) :
				PendingIntent.GetActivity(this, 0, intent, 0);
			return builder
				.SetContentTitle(_notificationTitle)
				.SetContentText(text)
				.SetContentIntent(pendingIntent)
				.SetOngoing(true)
				.SetSmallIcon(Resource.Mipmap.ic_notification)
				.Build();
		}

		/// <summary>
		/// Waits three hours before each check. A success sets attempt to -1, and the loop
		/// increment brings it back to 0, so only eight failures in a row (about 24 hours) end the
		/// loop; an InvalidOperationException from a client error ends it at once. Either exit
		/// reports the last error, clears _verified and cancels the shared token source given to
		/// the core worker and ongoing report manager runs.
		/// </summary>
		private async Task ScheduledGatewayVerify(CancellationTokenSource source, CancellationToken cancellationToken) {
			Exception lastEx = null;
			for (int attempt = 0; attempt < 8; attempt++) {
				await Task.Delay(TimeSpan.FromHours(3), cancellationToken).ConfigureAwait(true);
				try {
					await GatewayVerify(cancellationToken).ConfigureAwait(true);
					attempt = -1;
				}
				catch (HttpRequestException e) { lastEx = e; }
				catch (System.Net.WebException e) { lastEx = e; }
				catch (InvalidOperationException e) {
					lastEx = e;
					break;
				}
			}
			if (lastEx != null) {
				OnReported(this, new() { Title = lastEx.Message });
				_verified = false;
			}
			await source.CancelAsync().ConfigureAwait(true);
		}

		/// <summary>
		/// Sends one GET with the app's user agent and settings id. A 4xx status throws
		/// InvalidOperationException with the reason phrase, which the periodic loop treats as
		/// final; other non-success statuses throw HttpRequestException via
		/// EnsureSuccessStatusCode, which it retries.
		/// </summary>
		private static async Task GatewayVerify(CancellationToken cancellationToken) {
			using var client = new HttpClient();
			client.DefaultRequestHeaders.UserAgent.ParseAdd(SharedSettings.Instance.AndroidUserAgent);
			using var response = await client.GetAsync(
				new Uri($"https://gateway.example/?rin={SharedSettings.Instance.Id}"),
				cancellationToken
			).ConfigureAwait(true);
			var status = response.StatusCode;
			if ((int)status >= 400 && (int)status < 500) throw new InvalidOperationException(response.ReasonPhrase!);
			response.EnsureSuccessStatusCode();
		}

		/// <summary>
		/// Registers view model generators on the core worker. _cencEarthquakeRVMGenerator is kept
		/// in a field for later preference updates, and the QuakeML event generator gets
		/// USGSQuakeMLExtension before it is registered.
		/// </summary>
		private void RegisterViewModelGenerators(CoreWorker worker) {
			worker.RegisterViewModelGenerator(new BeijingEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new BCSFEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new BMKGEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new CEAEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new FANStudio.CENCEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(_cencEarthquakeRVMGenerator = new());
			worker.RegisterViewModelGenerator(new Wolfx.CENCEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new CWAEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new FANStudio.CWAEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new Wolfx.CWAEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new CWATsunamiRVMGenerator());
			worker.RegisterViewModelGenerator(new EMSCEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new EMSCRealTimeEventRVMGenerator());
			worker.RegisterViewModelGenerator(new FSSNEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new FANStudio.FujianEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new Wolfx.FujianEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new GeoNetQuakeHistoryRVMGenerator());
			worker.RegisterViewModelGenerator(new GeoNetQuakeRVMGenerator());
			worker.RegisterViewModelGenerator(new GeoNetStrongRVMGenerator());
			worker.RegisterViewModelGenerator(new GFZEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new GlobalQuakeRVMGenerator());
			worker.RegisterViewModelGenerator(new GuangxiEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new HKOEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new ICLEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new JMAAtomRVMGenerator());
			worker.RegisterViewModelGenerator(new Wolfx.JMAEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new KMAEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new NingxiaEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new NOAAAtomRVMGenerator());
			worker.RegisterViewModelGenerator(new NowQuakeCENCIntDataRVMGenerator());
			var usgsQmlEvGen = new QuakeMLEventRVMGenerator();
			usgsQmlEvGen.AddExtension(new USGSQuakeMLExtension());
			worker.RegisterViewModelGenerator(usgsQmlEvGen);
			worker.RegisterViewModelGenerator(new ShakeAlertEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new ShanxiEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new FANStudio.SichuanEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new Wolfx.SichuanEEWRVMGenerator());
			worker.RegisterViewModelGenerator(new USGSContoursRVMGenerator());
			worker.RegisterViewModelGenerator(new USPEarthquakeRVMGenerator());
			worker.RegisterViewModelGenerator(new VersionRVMGenerator());
		}

		/// <summary>
		/// _cencEarthquakeTTSMessageGenerator is kept so it can share the raw-location setting with
		/// its view model counterpart.
		/// </summary>
		private void RegisterTTSMessageGenerators(CoreWorker worker) {
			worker.RegisterTTSMessageGenerator(new FANStudio.TTS.BeijingEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new BMKGEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new CEAEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new FANStudio.TTS.CENCEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(_cencEarthquakeTTSMessageGenerator = new());
			worker.RegisterTTSMessageGenerator(new Wolfx.TTS.CENCEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new CWAEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new FANStudio.TTS.CWAEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new Wolfx.TTS.CWAEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new CWATsunamiTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new FSSNEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new FANStudio.TTS.FujianEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new Wolfx.TTS.FujianEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new GeoNetQuakeHistoryTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new GeoNetQuakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new GeoNetStrongTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new GuangxiEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new HKOEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new ICLEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new JMAAtomTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new Wolfx.TTS.JMAEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new KMAEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new NingxiaEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new NOAATTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new NowQuakeCENCIntDataTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new ShakeAlertEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new ShanxiEarthquakeTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new FANStudio.TTS.SichuanEEWTTSMessageGenerator());
			worker.RegisterTTSMessageGenerator(new Wolfx.TTS.SichuanEEWTTSMessageGenerator());
		}

		/// <summary>
		/// Overload for sources driven by one boolean key. The key counts as modified only when it
		/// equals the changed key, so the null key at start never stops or restarts anything.
		/// </summary>
		private bool ShouldBuildWorker(ISharedPreferences pref, string key, bool defaultValue, string modified, ISourceWorker worker)
		{
			return ShouldBuildWorker(
				pref.GetBoolean(key, defaultValue),
				key == modified,
				worker);
		}
		/// <summary>
		/// Disabled stops an existing worker only if its own key changed. No instance yet means
		/// build; enabled and unchanged means leave it. Changed with forceRestart stops the old
		/// worker and asks for a new one; changed without it restarts the existing instance.
		/// Example: turning a source off and on again stops and then restarts the same object
		/// rather than building a second one.
		/// </summary>
		private bool ShouldBuildWorker(bool prefValue, bool isModified, ISourceWorker worker, bool forceRestart = false)
		{
			if (!prefValue)
			{
				if (worker != null && isModified)
					_worker.StopWorker(worker, false);
				return false;
			}
			if (worker == null)
				return true;
			if (!isModified)
				return false;
			// forceRestart is for sources whose worker type, address or token depends on the
			// changed key (USGS format, GlobalQuake host or port, CWA token), so the old instance
			// is stopped and the caller builds a new one.
			if (forceRestart)
			{
				_worker.StopWorker(worker, true);
				return true;
			}
			_worker.StartWorker(worker);
			return false;
		}
		/// <summary>
		/// Selecting the others entry switches to blacklist mode: the filter becomes every listed
		/// report key minus the selected ones, so unselected listed types are blocked and anything
		/// else passes.
		/// </summary>
		private JMAAtomWorker BuildJMAAtomWorkerFilter(JMAAtomWorker worker, ISharedPreferences pref) {
			var selected = pref.GetStringSet("event_sources_jma_reports", Resources.GetStringArray(Resource.Array.default_pref_event_sources_jma_reports))!;
			bool isWhitelist = !selected.Contains("event_sources_jma_others");
			var filter = selected as IEnumerable<string>;
			if (!isWhitelist) filter = Resources.GetStringArray(Resource.Array.values_event_sources_jma_reports).Except(filter);
			// Each preference key maps to the title text the feed uses for that report type;
			// unknown keys become an empty string.
			filter = filter.Select(i => i switch {
				"event_sources_jma_vfvo50" => "噴火警報・予報",
				"event_sources_jma_vfvo51" => "火山の状況に関する解説情報",
				"event_sources_jma_vfvo52" => "噴火に関する火山観測報",
				"event_sources_jma_vfvo53" => "降灰予報（定時）",
				"event_sources_jma_vfvo54" => "降灰予報（速報）",
				"event_sources_jma_vfvo55" => "降灰予報（詳細）",
				"event_sources_jma_vfvo56" => "噴火速報",
				"event_sources_jma_vfvo60" => "推定噴煙流向報",
				"event_sources_jma_vtse41" => "津波警報・注意報・予報a",
				"event_sources_jma_vtse51" => "津波情報a",
				"event_sources_jma_vxse51" => "震度速報",
				"event_sources_jma_vxse52" => "震源に関する情報",
				"event_sources_jma_vxse53" => "震源・震度に関する情報",
				"event_sources_jma_vxse56" => "地震の活動状況等に関する情報",
				"event_sources_jma_vxse60" => "地震回数に関する情報",
				"event_sources_jma_vxse61" => "顕著な地震の震源要素更新のお知らせ",
				"event_sources_jma_vxse62" => "長周期地震動に関する観測情報",
				"event_sources_jma_vyse50" => "南海トラフ地震臨時情報",
				"event_sources_jma_vyse51_vyse52" => "南海トラフ地震関連解説情報",
				_ => "",
			});
			worker.IsFilterWhitelist = isWhitelist;
			worker.SetFilter(filter);
			return worker;
		}
		/// <summary>
		/// Sets a whitelist of message types; unknown keys become typeof(object). The raw-location
		/// preference is written into _cencEarthquakeRVMGenerator and
		/// _cencEarthquakeTTSMessageGenerator here, so it refreshes whenever any key under this
		/// prefix changes.
		/// </summary>
		private WolfxWorker BuildWolfxWorkerFilter(WolfxWorker worker, ISharedPreferences pref) {
			var filter = pref.GetStringSet("event_sources_wolfx_sources", Resources.GetStringArray(Resource.Array.default_pref_event_sources_wolfx_sources))!
				.Select(i => i switch {
					"event_sources_wolfx_sc_eew" => typeof(SichuanEEW),
					"event_sources_wolfx_fj_eew" => typeof(FujianEEW),
					"event_sources_wolfx_cenc_eew" => typeof(CENCEEW),
					"event_sources_wolfx_cwa_eew" => typeof(CWAEEW),
					"event_sources_wolfx_jma_eew" => typeof(JMAEEW),
					"event_sources_wolfx_cenc_eq" => typeof(WolfxEarthquakeList<CENCEarthquake>),
					_ => typeof(object),
				});
			worker.IsFilterWhitelist = true;
			worker.SetFilter(filter);
			_cencEarthquakeRVMGenerator.UseRawLocationName =
				_cencEarthquakeTTSMessageGenerator.UseRawLocationName = pref.GetBoolean("event_sources_wolfx_cenc_eq_raw_location", false);
			return worker;
		}
		/// <summary>
		/// Sets a whitelist of source tag strings, one per selected key; unknown keys become an
		/// empty string.
		/// </summary>
		private FANStudioAllWorker BuildFANStudioWorkerFilter(FANStudioAllWorker worker, ISharedPreferences pref) {
			var filter = pref.GetStringSet("event_sources_fan_studio_sources", Resources.GetStringArray(Resource.Array.default_pref_event_sources_fan_studio_sources))!
				.Select(i => i switch {
					"event_sources_fan_studio_bcsf" => "bcsf",
					"event_sources_fan_studio_beijing" => "beijing",
					"event_sources_fan_studio_cea" => "cea",
					"event_sources_fan_studio_cea_pr" => "cea-pr",
					"event_sources_fan_studio_cenc" => "cenc",
					"event_sources_fan_studio_cwa" => "cwa-eew",
					"event_sources_fan_studio_emsc" => "emsc",
					"event_sources_fan_studio_fssn" => "fssn",
					"event_sources_fan_studio_fujian" => "fujian",
					"event_sources_fan_studio_gfz" => "gfz",
					"event_sources_fan_studio_guangxi" => "guangxi",
					"event_sources_fan_studio_hko" => "hko",
					"event_sources_fan_studio_kma" => "kma",
					"event_sources_fan_studio_ningxia" => "ningxia",
					"event_sources_fan_studio_sa" => "sa",
					"event_sources_fan_studio_shanxi" => "shanxi",
					"event_sources_fan_studio_sichuan" => "sichuan",
					"event_sources_fan_studio_usp" => "usp",
					_ => "",
				});
			worker.IsFilterWhitelist = true;
			worker.SetFilter(filter);
			return worker;
		}
		/// <summary>
		/// Adds the optional major and felt lists to the URI given to the constructor; with both
		/// off the worker gets an empty list.
		/// </summary>
		private static BMKGOpenDataWorker BuildBMKGOpenDataWorkerUris(BMKGOpenDataWorker worker, ISharedPreferences pref) {
			var uris = new List<Uri>() { };
			if (pref.GetBoolean("event_sources_bmkg_major", false))
				uris.Add(new("https://data.bmkg.go.id/DataMKG/TEWS/gempaterkini.json"));
			if (pref.GetBoolean("event_sources_bmkg_felt", false))
				uris.Add(new("https://data.bmkg.go.id/DataMKG/TEWS/gempadirasakan.json"));
			worker.SetDataUris(uris);
			return worker;
		}
		/// <summary>
		/// Minimum intensity defaults to 3, full history to off and strong motion to on;
		/// ConfigureWorkers reapplies these to the live worker on any key under its prefix.
		/// </summary>
		private static GeoNetWorker BuildGeoNetWorker(GeoNetWorker worker, ISharedPreferences pref) {
			worker.MinimumMMI = pref.GetInt("event_sources_geonet_mmi", 3);
			worker.DoGetFullHistory = pref.GetBoolean("event_sources_geonet_history", false);
			worker.DoGetStrongMotionInfo =
				pref.GetBoolean("event_sources_geonet_strong", true);
			return worker;
		}
		/// <summary>
		/// The feed path joins the chosen feed and the format suffix, so the defaults give
		/// /earthquakes/feed/v1.0/summary/significant_week.geojson.
		/// </summary>
		private USGSWorker BuildUSGSWorker(USGSWorker worker, ISharedPreferences pref) {
			var fileFormat = pref.GetBoolean("event_sources_usgs_geojson", true) ? ".geojson" : ".quakeml";
			worker.SetFeedRelativeUri(new(
				string.Format(
					CultureInfo.InvariantCulture,
					"/earthquakes/feed/v1.0/summary/{0}{1}",
					pref.GetString("event_sources_usgs_feed", "significant_week"),
					fileFormat),
				UriKind.Relative));
			// Only the GeoJSON worker takes a product filter. Each entry is split at its first
			// slash and grouped by the first part, so {"x/1", "x/2", "y/3"} gives x to [1, 2] and
			// y to [3].
			if (worker is USGSGeoJSONWorker usgsGeoJSON)
				usgsGeoJSON.SetFilter(pref.GetStringSet("event_sources_usgs_products", Resources.GetStringArray(Resource.Array.default_pref_event_sources_usgs_products))
					.Select(i => i.Split('/', 2))
					.GroupBy(i => i[0])
					.ToDictionary(g => g.Key, g => g.Select(i => i[1])));
			return worker;
		}
		/// <summary>
		/// A null key means start-up and builds every worker even before verification. Later keys
		/// are ignored until verified. An event_sources_ key runs BuildWorkers, and a key under a
		/// source's own prefix also reapplies that source's filter or settings to its worker, even
		/// one BuildWorkers has just built.
		/// </summary>
		private void ConfigureWorkers(ISharedPreferences pref, string modified = null) {
			if (modified == null) {
				BuildWorkers(modified, pref);
				return;
			}
			if (!_verified) return;
			if (modified.StartsWith("event_sources_", StringComparison.Ordinal))
				BuildWorkers(modified, pref);
			if (modified.StartsWith("event_sources_wolfx_", StringComparison.Ordinal) && _wolfxWorker != null)
				BuildWolfxWorkerFilter(_wolfxWorker, pref);
			if (modified.StartsWith("event_sources_jma_", StringComparison.Ordinal) && _jmaWorker != null)
				BuildJMAAtomWorkerFilter(_jmaWorker, pref);
			if (modified.StartsWith("event_sources_fan_studio_", StringComparison.Ordinal) && _fanStudioWorker != null)
				BuildFANStudioWorkerFilter(_fanStudioWorker, pref);
			if (modified.StartsWith("event_sources_bmkg_", StringComparison.Ordinal) && _bmkgWorker != null)
				BuildBMKGOpenDataWorkerUris(_bmkgWorker, pref);
			if (modified.StartsWith("event_sources_geonet_", StringComparison.Ordinal) && _geonetWorker != null)
				BuildGeoNetWorker(_geonetWorker, pref);
			if (modified.StartsWith("event_sources_usgs_", StringComparison.Ordinal) && _usgsWorker != null)
				BuildUSGSWorker(_usgsWorker, pref);
		}
		#endregion
		/// <summary>
		/// The "und" marker means the device's current UI culture.
		/// </summary>
		private static CultureInfo ToCulture(string culture) => culture == "und" ?
				SharedCultures.CurrentUICulture : SharedCultures.Get(culture);
	}
}
