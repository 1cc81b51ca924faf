// Stand-in for Android.OS, Android.Provider, Android.Util, Android.Media and Android.Speech.Tts as used by
// the app: bundles, binders, build info, the main-thread message queue (Looper/Handler), the device id,
// display metrics, audio attributes, and a text-to-speech engine that prints what it would say.
using System.Security.Cryptography;
using Android.App;
using Android.Content;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object?> _values = [];
        public Bundle() { }
        public Bundle(int capacity) { }
        public void PutString(string? key, string? value) => _values[key ?? ""] = value;
        public string? GetString(string? key) => _values.GetValueOrDefault(key ?? "") as string;
        public void PutIntArray(string? key, int[]? value) => _values[key ?? ""] = value;
        public int[]? GetIntArray(string? key) => _values.GetValueOrDefault(key ?? "") as int[];
    }

    public interface IBinder;

    public class Binder : Java.Lang.Object, IBinder;

    /// <summary>What the "device" is: the host machine; it runs no Android release.</summary>
    public static class Build
    {
        public static string? Model => Environment.MachineName;
        public static string? Id => Environment.OSVersion.Version.ToString();

        public static class VERSION
        {
            public static string? Release => null;
        }
    }

    /// <summary>
    /// A message queue run by one thread. The main looper is bound to the thread that calls
    /// PrepareMainLooper (the host's), or to the first thread that runs its queue.
    /// </summary>
    public sealed class Looper
    {
        static readonly Looper s_main = new();
        [ThreadStatic] static Looper? t_current;
        readonly Queue<Action> _queue = new();
        bool _quit;

        public Thread? Thread { get; private set; }

        public static Looper MainLooper => s_main;

        public static void PrepareMainLooper()
        {
            s_main.Thread = System.Threading.Thread.CurrentThread;
            t_current = s_main;
        }

        /// <summary>Runs the current thread's queue until Quit.</summary>
        public static void Loop()
        {
            var looper = t_current ?? throw new InvalidOperationException("No Looper; Looper.PrepareMainLooper() wasn't called on this thread.");
            while (looper.Next(wait: true) is { } action) Run(action);
        }

        public void Quit()
        {
            lock (_queue) { _quit = true; Monitor.PulseAll(_queue); }
        }

        internal bool IsCurrentThread => Thread == System.Threading.Thread.CurrentThread;

        internal void Post(Action action)
        {
            lock (_queue) {
                _queue.Enqueue(action);
                Monitor.PulseAll(_queue);
            }
        }

        /// <summary>Runs the action now on the looper's thread (or when no thread runs the queue), else queues it.</summary>
        internal void RunOrPost(Action action)
        {
            if (IsCurrentThread || Thread is null) action();
            else Post(action);
        }

        /// <summary>Queues the action, or runs it now when no thread runs the queue.</summary>
        internal void PostOrRun(Action action)
        {
            if (Thread is null) action();
            else Post(action);
        }

        /// <summary>Runs every message that is queued (for callers that pump the queue themselves).</summary>
        internal void RunPending()
        {
            Thread ??= System.Threading.Thread.CurrentThread;
            t_current ??= this;
            while (Next(wait: false) is { } action) Run(action);
        }

        Action? Next(bool wait)
        {
            lock (_queue) {
                while (!_quit) {
                    if (_queue.TryDequeue(out var action)) return action;
                    if (!wait) return null;
                    Monitor.Wait(_queue);
                }
                return null;
            }
        }

        /// <summary>An exception in a message would end the app on Android; here it is reported and the loop goes on.</summary>
        static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine($"[uncaught on main thread] {e}"); }
        }
    }

    public class Handler(Looper looper) : Java.Lang.Object
    {
        public bool Post(Action action) { looper.Post(action); return true; }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The device id: 16 random hex digits made on first use, kept in the app's data folder.</summary>
            public static string? GetString(ContentResolver? resolver, string? name)
            {
                if (name != AndroidId) return null;
                var file = Path.Combine(ActivityThread.Folder("files"), ".android_id");
                lock (typeof(Secure)) {
                    if (!File.Exists(file)) File.WriteAllText(file, Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(8)));
                    return File.ReadAllText(file).Trim();
                }
            }
        }
    }
}

namespace Android.Util
{
    /// <summary>The attributes of one element of a layout or preference XML file.</summary>
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string? GetAttributeName(int index);
        string? GetAttributeValue(string? namespaceUri, string? name);
    }

    public sealed class TypedValue : Java.Lang.Object
    {
        public float Float { get; internal set; }
    }

    public sealed class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }

        public void SetTo(DisplayMetrics? o)
        {
            if (o is null) return;
            (Density, ScaledDensity, WidthPixels, HeightPixels) = (o.Density, o.ScaledDensity, o.WidthPixels, o.HeightPixels);
        }
    }
}

namespace Android.Media
{
    public enum AudioContentType { Unknown = 0, Speech = 1, Music = 2, Movie = 3, Sonification = 4 }

    public enum AudioUsageKind { Unknown = 0, Media = 1, Notification = 5, NotificationEvent = 10 }

    public sealed class AudioAttributes : Java.Lang.Object
    {
        public AudioContentType ContentType { get; private init; }
        public AudioUsageKind Usage { get; private init; }

        public sealed class Builder : Java.Lang.Object
        {
            AudioContentType _contentType;
            AudioUsageKind _usage;
            public Builder SetContentType(AudioContentType contentType) { _contentType = contentType; return this; }
            public Builder? SetUsage(AudioUsageKind usage) { _usage = usage; return this; }
            public AudioAttributes? Build() => new() { ContentType = _contentType, Usage = _usage };
        }
    }
}

namespace Android.Speech.Tts
{
    public enum OperationResult { Error = -1, Success = 0 }

    public enum QueueMode { Flush = 0, Add = 1 }

    /// <summary>A speech engine that prints each utterance as "[speak LANG] text" instead of speaking.</summary>
    public sealed class TextToSpeech : Java.Lang.Object
    {
        Java.Util.Locale? _locale;

        /// <summary>As on Android, the engine reports that it is ready later, on the main thread.</summary>
        public TextToSpeech(Context? context, IOnInitListener? listener)
        {
            if (listener != null) Android.OS.Looper.MainLooper.PostOrRun(() => listener.OnInit(OperationResult.Success));
        }

        public bool IsSpeaking => false;

        public OperationResult SetAudioAttributes(Android.Media.AudioAttributes? audioAttributes) => OperationResult.Success;

        public void SetLanguage(Java.Util.Locale? loc) => _locale = loc;

        public OperationResult Speak(string? text, QueueMode queueMode, Android.OS.Bundle? @params, string? utteranceId)
        {
            Console.WriteLine($"[speak {_locale?.ToLanguageTag() ?? System.Globalization.CultureInfo.CurrentUICulture.Name}] {text}");
            return OperationResult.Success;
        }

        public OperationResult Stop() => OperationResult.Success;

        public interface IOnInitListener
        {
            void OnInit([Android.Runtime.GeneratedEnum] OperationResult status);
        }
    }
}
