// Stand-in for Android.Content and Android.Content.PM as used by the app: contexts, intents, service
// connections, shared preferences (an in-memory store with change listeners, optionally saved to a file)
// and the dialog callback types.
using System.Text.Json;
using Android.App;
using Android.Content.Res;
using Android.Util;

namespace Android.Content
{
    /// <summary>Every context of the process shares the app's resources, assets, preferences and folders.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        public virtual Context? ApplicationContext => Application.Context;
        public AssetManager? Assets => AssetManager.Instance;
        public Resources? Resources => Resources.Instance;
        public ContentResolver? ContentResolver => ContentResolver.Instance;
        public Java.IO.File? CacheDir => new(ActivityThread.Folder("cache"));
        /// <summary>The host has no external storage, so callers fall back to CacheDir.</summary>
        public Java.IO.File? ExternalCacheDir => null;

        public string GetString(int resId) => Resources.Instance.GetString(resId);
        public ComponentName? StartService(Intent service) => ActivityThread.StartService(service);
        public ComponentName? StartForegroundService(Intent service) => ActivityThread.StartService(service);
        public bool BindService(Intent service, IServiceConnection conn, Bind flags) => ActivityThread.BindService(service, conn, flags);
        public void UnbindService(IServiceConnection conn) => ActivityThread.UnbindService(conn);
        /// <summary>
        /// Only the notification service is known, and any other name gives null here, whereas
        /// Android returns a manager for each system service name.
        /// </summary>
        public Java.Lang.Object? GetSystemService(string name) => name == NotificationService ? NotificationManager.Instance : null;

        /// <summary>
        /// defStyleAttr and defStyleRes are ignored, so only values written in the attribute set
        /// itself are seen. Android also takes values from the theme and from default styles.
        /// </summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet? set, int[] attrs, int defStyleAttr, int defStyleRes) => new(set, attrs);
    }

    public sealed class ComponentName(string className) : Java.Lang.Object
    {
        public string ClassName => className;
    }

    public class Intent : Java.Lang.Object
    {
        /// <summary>
        /// packageContext is ignored and only the target type is kept, whereas Android takes the
        /// package name from that context.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }
        internal Type Component { get; }
    }

    [Flags]
    public enum Bind { AutoCreate = 1 }

    public sealed class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new();
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName? name, Android.OS.IBinder? service);
        void OnServiceDisconnected(ComponentName? name);
    }

    public interface ISharedPreferences
    {
        IDictionary<string, object?>? All { get; }
        bool Contains(string? key);
        string? GetString(string? key, string? defValue);
        bool GetBoolean(string? key, bool defValue);
        int GetInt(string? key, int defValue);
        ICollection<string>? GetStringSet(string? key, ICollection<string>? defValues);
        ISharedPreferencesEditor? Edit();
        void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener? listener);
        void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener? listener);
    }

    public interface ISharedPreferencesEditor : IDisposable
    {
        ISharedPreferencesEditor? PutBoolean(string? key, bool value);
        ISharedPreferencesEditor? PutInt(string? key, int value);
        ISharedPreferencesEditor? PutString(string? key, string? value);
        ISharedPreferencesEditor? PutStringSet(string? key, ICollection<string>? values);
        ISharedPreferencesEditor? Remove(string? key);
        void Apply();
        bool Commit();
    }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener
    {
        void OnSharedPreferenceChanged(ISharedPreferences? sharedPreferences, string? key);
    }

    public interface IDialogInterface
    {
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface? dialog, int which);
    }

    public sealed class DialogClickEventArgs(int which) : EventArgs
    {
        public int Which => which;
    }

    /// <summary>
    /// A named preference store. Values keep their type (bool, int, string, string set); a getter of
    /// another type converts the text where it can. Listeners hear each changed key on the main thread.
    /// With ActivityThread.DataFolder set by the host, the store is loaded from and saved to a JSON file.
    /// </summary>
    internal sealed class SharedPreferencesImpl : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferencesImpl> s_stores = [];
        /// <summary>
        /// Only bool, int, string and string-set values are kept here, and Android's long and float
        /// preferences have no getter or putter.
        /// </summary>
        readonly Dictionary<string, object> _values = [];
        readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> _listeners = [];
        readonly string? _file;

        SharedPreferencesImpl(string name)
        {
            if (ActivityThread.DataFolder is null) return;
            _file = Path.Combine(ActivityThread.Folder("shared_prefs"), name + ".json");
            if (!File.Exists(_file)) return;
            foreach (var (key, e) in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(_file))!)
                _values[key] = e.ValueKind switch {
                    JsonValueKind.True or JsonValueKind.False => e.GetBoolean(),
                    JsonValueKind.Number => e.GetInt32(),
                    JsonValueKind.Array => new HashSet<string>(e.EnumerateArray().Select(i => i.GetString()!)),
                    _ => e.GetString()!,
                };
        }

        public static SharedPreferencesImpl Get(string name)
        {
            lock (s_stores) {
                if (!s_stores.TryGetValue(name, out var store)) s_stores[name] = store = new(name);
                return store;
            }
        }

        object? Value(string? key) { lock (_values) return key != null && _values.TryGetValue(key, out var v) ? v : null; }

        public IDictionary<string, object?>? All { get { lock (_values) return _values.ToDictionary(p => p.Key, p => (object?)p.Value); } }
        public bool Contains(string? key) => Value(key) != null;
        public string? GetString(string? key, string? defValue) => Value(key) switch {
            null => defValue,
            string s => s,
            bool b => b ? "true" : "false",
            var v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture),
        };
        public bool GetBoolean(string? key, bool defValue) => Value(key) switch {
            bool b => b,
            string s when bool.TryParse(s, out var b) => b,
            _ => defValue,
        };
        public int GetInt(string? key, int defValue) => Value(key) switch {
            int i => i,
            string s when int.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, out var i) => i,
            _ => defValue,
        };
        public ICollection<string>? GetStringSet(string? key, ICollection<string>? defValues) =>
            Value(key) is HashSet<string> set ? [.. set] : defValues;

        public ISharedPreferencesEditor? Edit() => new Editor(this);

        public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener? listener)
        {
            lock (_listeners) if (listener != null && !_listeners.Contains(listener)) _listeners.Add(listener);
        }

        public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener? listener)
        {
            lock (_listeners) if (listener != null) _listeners.Remove(listener);
        }

        void Commit(Dictionary<string, object?> changes)
        {
            var changed = new List<string>();
            lock (_values) {
                foreach (var (key, value) in changes) {
                    var old = _values.GetValueOrDefault(key);
                    if (value is null) { if (_values.Remove(key)) changed.Add(key); continue; }
                    if (old is HashSet<string> o && value is HashSet<string> n ? o.SetEquals(n) : Equals(old, value)) continue;
                    _values[key] = value;
                    changed.Add(key);
                }
                if (_file != null && changed.Count > 0)
                    File.WriteAllText(_file, JsonSerializer.Serialize(_values));
            }
            if (changed.Count == 0) return;
            Android.OS.Looper.MainLooper.RunOrPost(() => {
                ISharedPreferencesOnSharedPreferenceChangeListener[] listeners;
                lock (_listeners) listeners = [.. _listeners];
                foreach (var key in changed)
                    foreach (var l in listeners) l.OnSharedPreferenceChanged(this, key);
            });
        }

        sealed class Editor(SharedPreferencesImpl store) : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly Dictionary<string, object?> _changes = [];
            ISharedPreferencesEditor Put(string? key, object? value) { _changes[key ?? ""] = value; return this; }
            public ISharedPreferencesEditor? PutBoolean(string? key, bool value) => Put(key, value);
            public ISharedPreferencesEditor? PutInt(string? key, int value) => Put(key, value);
            public ISharedPreferencesEditor? PutString(string? key, string? value) => Put(key, value);
            public ISharedPreferencesEditor? PutStringSet(string? key, ICollection<string>? values) =>
                Put(key, values is null ? null : new HashSet<string>(values));
            public ISharedPreferencesEditor? Remove(string? key) => Put(key, null);
            /// <summary>
            /// Writes the file before returning, whereas Android's Apply writes to disk in the
            /// background.
            /// </summary>
            public void Apply() => store.Commit(_changes);
            /// <summary>
            /// Always returns true here, and a failed file write throws out of Commit instead,
            /// while Android returns false.
            /// </summary>
            public bool Commit() { store.Commit(_changes); return true; }
        }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ForegroundService { TypeDataSync = 1 }
}
