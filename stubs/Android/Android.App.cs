// Stand-in for Android.App as used by the app: the manifest attributes, activities and services (started
// and bound in-process), notifications that print what they would show, and the host's entry point
// (Instrumentation) with the process bookkeeping behind it (ActivityThread).
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string? Label { get; set; }
        public bool MainLauncher { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public string? Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string? Name { get; set; }
        public bool Exported { get; set; }
        public ForegroundService ForegroundServiceType { get; set; }
    }

    public enum StartCommandResult { Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    [Flags]
    public enum StopForegroundFlags { Remove = 1, Detach = 2 }

    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4 }

    [Flags]
    public enum PendingIntentFlags { Immutable = 0x4000000, UpdateCurrent = 0x8000000 }

    public class Application : Context
    {
        static readonly Application s_context = new();
        public static Context Context => s_context;
        public override Context? ApplicationContext => this;
    }

    public class Activity : Context
    {
        readonly FrameLayout _content;

        public Activity()
        {
            _content = new FrameLayout(this) { Id = Android.Resource.Id.Content };
            Title = GetType().GetCustomAttribute<ActivityAttribute>()?.Label is { } label ? AppResources.Text(label) : null;
        }

        /// <summary>The window's content view, holding what SetContentView inflated.</summary>
        internal FrameLayout Content => _content;
        public string? Title { get; set; }
        public bool IsFinishing { get; private set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public MenuInflater MenuInflater => new(this);

        protected virtual void OnCreate(Bundle? savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }

        /// <summary>The state saved before a recreate (see SaveState), given back to the new activity; else null.</summary>
        internal Bundle? SavedState { get; private set; }

        internal void PerformCreate(Bundle? state) { SavedState = state; OnCreate(state); }
        internal void PerformStart() => OnStart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();

        /// <summary>Saves what Android keeps across a recreate.</summary>
        internal virtual void SaveState(Bundle state) { }

        public void SetContentView(int layoutResID)
        {
            _content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, _content, true);
        }

        public View? FindViewById(int id) => _content.FindViewById(id);
        public T? FindViewById<T>(int id) where T : View => _content.FindViewById<T>(id);

        /// <summary>The host grants every permission asked for.</summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            Looper.MainLooper.PostOrRun(() => OnRequestPermissionsResult(requestCode, permissions, [.. permissions.Select(_ => Permission.Granted)]));

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public void RunOnUiThread(Action action) => Looper.MainLooper.RunOrPost(action);

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed() => Finish();

        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Looper.MainLooper.PostOrRun(() => ActivityThread.Destroy(this));
        }

        public virtual void Recreate() => Looper.MainLooper.PostOrRun(() => ActivityThread.Recreate(this));
    }

    public abstract class Service : Context
    {
        public virtual void OnCreate() { }
        public abstract IBinder? OnBind(Intent? intent);
        public virtual StartCommandResult OnStartCommand(Intent? intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public virtual void OnDestroy() { }

        int _foregroundId;

        public void StartForeground(int id, Notification notification)
        {
            _foregroundId = id;
            NotificationManager.Instance.Notify(id, notification);
        }

        public void StopForeground(StopForegroundFlags flags) => StopForeground(flags.HasFlag(StopForegroundFlags.Remove));

        public void StopForeground(bool removeNotification)
        {
            if (removeNotification && _foregroundId != 0) NotificationManager.Instance.Cancel(_foregroundId);
            _foregroundId = 0;
        }

        public void StopSelf() => ActivityThread.StopService(this);
    }

    public sealed class Notification : Java.Lang.Object
    {
        internal string? Title { get; init; }
        internal string? Text { get; init; }
        internal bool Ongoing { get; init; }
        internal PendingIntent? ContentIntent { get; init; }
    }

    public sealed class NotificationChannel(string id, string? name, NotificationImportance importance) : Java.Lang.Object
    {
        public string Id => id;
        public string? Name => name;
    }

    /// <summary>Prints "[notify] title: text" for each notification posted.</summary>
    public sealed class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new();
        readonly Dictionary<string, NotificationChannel> _channels = [];

        public void CreateNotificationChannel(NotificationChannel channel) { lock (_channels) _channels[channel.Id] = channel; }

        public void Notify(int id, Notification notification) =>
            Console.WriteLine($"[notify] {notification.Title}{(string.IsNullOrEmpty(notification.Text) ? "" : ": " + notification.Text)}{(notification.Ongoing ? " (ongoing)" : "")}");

        /// <summary>
        /// Cancel does nothing in this stub, so a cancelled notification stays in the printed
        /// output; Android's cancel removes the posted notification with that id.
        /// </summary>
        public void Cancel(int id) { }
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        internal Type? Target { get; private init; }

        /// <summary>
        /// requestCode and flags are ignored here and each call gives a new PendingIntent that
        /// keeps only the intent's component; Android uses them to match an existing PendingIntent
        /// and to apply flags such as UpdateCurrent and Immutable.
        /// </summary>
        public static PendingIntent? GetActivity(Context? context, int requestCode, Intent? intent, PendingIntentFlags flags) =>
            new() { Target = intent?.Component };
    }

    /// <summary>The host's handle on the app: launches an activity and runs its lifecycle.</summary>
    public class Instrumentation : Java.Lang.Object
    {
        public Activity StartActivitySync(Intent intent) => ActivityThread.Launch(intent.Component);
    }

    /// <summary>
    /// The process: its data folder, the activity on screen, and the services that are running (at most
    /// one of each class, created on first start or bind; each binding gets the service's one binder).
    /// </summary>
    internal static class ActivityThread
    {
        static readonly Dictionary<Type, (Service Service, IBinder? Binder)> s_services = [];
        static int s_startId;
        static readonly HashSet<IServiceConnection> s_bound = [];

        /// <summary>Set by the host to keep preferences and the device id between runs; else a temporary folder.</summary>
        public static string? DataFolder { get; set; }

        public static string Folder(string name) =>
            Directory.CreateDirectory(Path.Combine(DataFolder ?? Path.Combine(Path.GetTempPath(), "pellaren-android"), name)).FullName;

        public static Activity? CurrentActivity { get; private set; }

        public static Activity Launch(Type type, Bundle? state = null)
        {
            var activity = (Activity)Activator.CreateInstance(type, true)!;
            CurrentActivity = activity;
            activity.PerformCreate(state);
            activity.PerformStart();
            activity.PerformResume();
            return activity;
        }

        public static void Destroy(Activity activity)
        {
            activity.PerformPause();
            activity.PerformStop();
            activity.PerformDestroy();
            if (CurrentActivity == activity) CurrentActivity = null;
        }

        /// <summary>A new instance of the activity, given the old one's saved state, as on a configuration change.</summary>
        public static void Recreate(Activity activity)
        {
            var state = new Bundle();
            activity.SaveState(state);
            Destroy(activity);
            Launch(activity.GetType(), state);
        }

        static Service Running(Type type)
        {
            lock (s_services) if (s_services.TryGetValue(type, out var s)) return s.Service;
            var service = (Service)Activator.CreateInstance(type, true)!;
            lock (s_services) s_services[type] = (service, null);
            service.OnCreate();
            return service;
        }

        public static ComponentName StartService(Intent intent)
        {
            // The start id comes from one counter shared by every service class in this stub;
            // Android numbers the start requests of each service separately.
            Looper.MainLooper.PostOrRun(() => Running(intent.Component).OnStartCommand(intent, 0, Interlocked.Increment(ref s_startId)));
            return new(intent.Component.FullName!);
        }

        /// <summary>Binds on the main thread; the connection comes back through the system, one more trip through
        /// the queue, so after what the binding activity's launch posted (its first menu).</summary>
        public static bool BindService(Intent intent, IServiceConnection connection, Bind flags)
        {
            lock (s_services) s_bound.Add(connection);
            Looper.MainLooper.PostOrRun(() => {
                var service = Running(intent.Component);
                IBinder? binder;
                lock (s_services) binder = s_services[intent.Component].Binder;
                if (binder is null) {
                    binder = service.OnBind(intent);
                    lock (s_services) s_services[intent.Component] = (service, binder);
                }
                Looper.MainLooper.PostOrRun(() => {
                    lock (s_services) if (!s_bound.Contains(connection)) return;
                    connection.OnServiceConnected(new ComponentName(intent.Component.FullName!), binder);
                });
            });
            return true;
        }

        /// <summary>An unbound connection gets no callback; a started service keeps running.</summary>
        public static void UnbindService(IServiceConnection connection)
        {
            // Unbinding only stops the pending connection callback here: a service that was only
            // bound keeps running, and OnDestroy is not called. Android destroys such a service
            // once its last client unbinds.
            lock (s_services) s_bound.Remove(connection);
        }

        public static void StopService(Service service)
        {
            // StopService and StopSelf destroy the service at once, even while connections are
            // still bound. Android keeps a started service that is also bound alive until every
            // client has unbound.
            lock (s_services) if (!s_services.Remove(service.GetType())) return;
            service.OnDestroy();
        }
    }
}
