// Stand-in for the Android OS host. It launches the app's MainActivity (OnCreate, OnStart, OnResume), runs
// the main thread's message queue, and reads commands from standard input, one a line; after each it prints
// the screen as text. Commands:
//   screen                 print the screen
//   tap <view-id> [n]      tap the n-th (1-based) shown view with that id, e.g. "tap report_group_header 2"
//   tap "<text>" [n]       tap the n-th shown view showing that text (or the nearest tappable view around it)
//   back                   the back key: closes the top dialog, else goes back (leaving the app at the start)
//   up                     the toolbar's up arrow
//   menu <item-id>         choose a toolbar menu item, e.g. "menu menu_item_status"
//   pref <key> <value>     change a preference: true/false, [a,b,c] for a set, else text (numbers read as ints)
//   dialog <button|item>   press a button of the top dialog (positive, negative, neutral or its label) or choose an item
//   dialog set <text>      type into the top dialog: a time (HH:mm) into a time picker, text into an edit box
//   map <file.png>         draw the map view into a PNG (waiting up to 10 s for its tiles)
//   wait <seconds>         let the app run, then print the screen
//   quit                   end (so does the end of the input)
// Options: --data <folder> keeps preferences, the device id and the tile cache there between runs.
using System.Globalization;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Button;
using Pellaren.EEW.Android;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

for (int i = 0; i + 1 < args.Length; i++)
    if (args[i] == "--data") ActivityThread.DataFolder = System.IO.Path.GetFullPath(args[i + 1]);

Console.OutputEncoding = Encoding.UTF8;
// A device has the folder of system fonts that the app scans; this machine may not.
Directory.CreateDirectory("/system/fonts");
Looper.PrepareMainLooper();
var main = new Handler(Looper.MainLooper);
var host = new Host();
using var launched = new ManualResetEventSlim();
main.Post(() => { try { host.Launch(); } finally { launched.Set(); } });

var reader = new Thread(() => {
    launched.Wait();
    string? line;
    while ((line = Console.ReadLine()) != null) {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith('#')) continue;
        Console.WriteLine($"> {line}");
        var words = Host.Split(line);
        if (words[0] == "quit") break;
        if (words[0] == "wait") {
            Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words.ElementAtOrDefault(1) ?? "1", CultureInfo.InvariantCulture)));
            words = ["screen"];
        }
        using var done = new ManualResetEventSlim();
        main.Post(() => {
            try { host.Run(words); }
            catch (Exception e) { Console.WriteLine($"! {e.GetType().Name}: {e.Message}"); }
            main.Post(() => { host.PrintScreen(); done.Set(); });
        });
        done.Wait();
    }
    Looper.MainLooper.Quit();
}) { IsBackground = true };
reader.Start();
Looper.Loop();
Console.Out.Flush();
Environment.Exit(0);

sealed class Host
{
    Activity? Activity => ActivityThread.CurrentActivity;

    public void Launch()
    {
        new Instrumentation().StartActivitySync(new Intent(Application.Context, typeof(MainActivity)));
    }

    public static string[] Split(string line)
    {
        var words = new List<string>();
        for (int i = 0; i < line.Length;) {
            if (char.IsWhiteSpace(line[i])) { i++; continue; }
            int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOf(' ', i);
            if (end < 0) end = line.Length;
            words.Add(line[i] == '"' ? "\"" + line[(i + 1)..end] : line[i..end]);
            i = end + 1;
        }
        return [.. words];
    }

    public void Run(string[] w)
    {
        if (w[0] == "screen") return;
        var activity = Activity ?? throw new InvalidOperationException("The app is not running.");
        switch (w[0]) {
            case "tap": Tap(activity, w[1], w.Length > 2 ? int.Parse(w[2], CultureInfo.InvariantCulture) : 1); break;
            case "back":
                if (TopDialog is { } d) d.Dismiss();
                else activity.OnBackPressed();
                break;
            case "up": ((AppCompatActivity)activity).OnSupportNavigateUp(); break;
            case "menu":
                var fa = (FragmentActivity)activity;
                var id = AppResources.Id("id", w[1]);
                var item = fa.OptionsMenu.FindItem(id) ?? throw new ArgumentException($"The menu has no item {w[1]}.");
                fa.OnOptionsItemSelected(item);
                break;
            case "pref": SetPreference(w[1], string.Join(' ', w.Skip(2))); break;
            case "dialog" when w[1] == "set": (TopDialog ?? throw new InvalidOperationException("No dialog is showing.")).Enter(string.Join(' ', w.Skip(2))); break;
            case "dialog": PressDialog(w[1]); break;
            case "map": DrawMap(activity, w[1]); break;
            default: throw new ArgumentException($"Unknown command {w[0]}: screen, tap, back, up, menu, pref, dialog, map, wait, quit.");
        }
    }

    static AlertDialog? TopDialog { get { lock (AlertDialog.Showing) return AlertDialog.Showing.LastOrDefault(); } }

    static IEnumerable<View> Shown(View v)
    {
        if (v.Visibility != ViewStates.Visible) yield break;
        yield return v;
        if (v is ViewGroup g)
            foreach (var c in g.Children)
                foreach (var d in Shown(c)) yield return d;
    }

    static void Tap(Activity activity, string target, int n)
    {
        IEnumerable<View> found;
        if (target.StartsWith('"')) {
            var text = target[1..];
            var texts = Shown(activity.Content).OfType<TextView>().ToArray();
            var exact = texts.Where(t => string.Equals(t.Text, text, StringComparison.OrdinalIgnoreCase)).ToArray();
            found = (exact.Length > 0 ? exact : texts.Where(t => t.Text?.Contains(text, StringComparison.OrdinalIgnoreCase) == true))
                .Select(t => { View? v = t; while (v != null && !v.IsClickable) v = v.ParentView; return v ?? t; });
        }
        else {
            var id = AppResources.Id("id", target);
            found = Shown(activity.Content).Where(v => v.Id == id);
        }
        var view = found.Distinct().ElementAtOrDefault(n - 1) ?? throw new ArgumentException($"No shown view {target} #{n}.");
        if (!view.PerformClick()) Console.WriteLine("(nothing listens for taps there)");
    }

    static void SetPreference(string key, string text)
    {
        var prefs = AndroidX.Preference.PreferenceManager.GetDefaultSharedPreferences(Application.Context)!;
        prefs.All!.TryGetValue(key, out var old);
        using var edit = prefs.Edit()!;
        if (text.StartsWith('[') && text.EndsWith(']'))
            edit.PutStringSet(key, [.. text[1..^1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)]);
        else if (old is not string && bool.TryParse(text, out var b)) edit.PutBoolean(key, b);
        else if (old is not string && int.TryParse(text, CultureInfo.InvariantCulture, out var i)) edit.PutInt(key, i);
        else edit.PutString(key, text);
        edit.Apply();
    }

    static void PressDialog(string what)
    {
        var d = TopDialog ?? throw new InvalidOperationException("No dialog is showing.");
        int? which = what.ToLowerInvariant() switch {
            "positive" => AlertDialog.ButtonPositive, "negative" => AlertDialog.ButtonNegative, "neutral" => AlertDialog.ButtonNeutral,
            _ => d.Buttons.Where(b => string.Equals(b.Value.Label, what, StringComparison.OrdinalIgnoreCase)).Select(b => (int?)b.Key).FirstOrDefault(),
        };
        if (which is { } w) { d.Press(w); return; }
        int item = Array.FindIndex(d.Items, i => string.Equals(i, what, StringComparison.OrdinalIgnoreCase));
        if (item < 0) throw new ArgumentException($"The dialog has no button or item {what}.");
        d.Choose(item);
    }

    /// <summary>Lays the screen out, draws the map, lets its tiles arrive (until no redraw is asked for
    /// 1.5 s, at most 10 s), draws it again and writes the PNG.</summary>
    static void DrawMap(Activity activity, string file)
    {
        LayOut(activity);
        var map = Shown(activity.Content).FirstOrDefault(v => v.GetType().Name == "MapView") ?? throw new InvalidOperationException("No map is shown.");
        if (map.Width == 0 || map.Height == 0) throw new InvalidOperationException("The map has no size.");
        long last = Environment.TickCount64;
        bool drawing = false;
        void OnInvalidated(View v) { if (v == map && !drawing) Interlocked.Exchange(ref last, Environment.TickCount64); }
        Bitmap Draw()
        {
            var bitmap = Bitmap.CreateBitmap(map.Width, map.Height, Bitmap.Config.Argb8888);
            using var canvas = new Canvas(bitmap);
            drawing = true;
            try { map.Draw(canvas); } finally { drawing = false; }
            return bitmap;
        }
        View.Invalidated += OnInvalidated;
        try {
            Draw().Dispose();
            long deadline = Environment.TickCount64 + 10_000;
            while (Environment.TickCount64 < deadline && Environment.TickCount64 - Interlocked.Read(ref last) < 1500) {
                Looper.MainLooper.RunPending();
                Thread.Sleep(100);
            }
            using var bitmap = Draw();
            using var stream = File.Create(file);
            bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
            Console.WriteLine($"(map {map.Width}x{map.Height} written to {file})");
        }
        finally { View.Invalidated -= OnInvalidated; }
    }

    /// <summary>Sizes the views to the screen (1080x1920).</summary>
    static void LayOut(Activity activity)
    {
        var metrics = Resources.Instance.DisplayMetrics!;
        activity.Content.Layout(0, 0, metrics.WidthPixels, metrics.HeightPixels);
    }

    public void PrintScreen()
    {
        if (Activity is not { } activity) { Console.WriteLine("(the app is not running)"); return; }
        LayOut(activity);
        var sb = new StringBuilder("---- screen ----\n");
        Print(activity.Content, 0, sb);
        lock (AlertDialog.Showing)
            foreach (var d in AlertDialog.Showing) sb.Append("dialog: ").AppendLine(d.Describe());
        sb.Append("----------------");
        Console.WriteLine(sb.ToString());
    }

    static string Text(TextView t) =>
        t is MaterialButton m && m.IconName != null ? $"[{t.Text} ({m.IconName})]" : t is Button ? $"[{t.Text}]" : t.Text ?? "";

    /// <summary>The toolbar as a title line, the map as a marker, list items as "- " lines with their texts,
    /// other groups as one line of their own texts followed by their other children.</summary>
    static void Print(View v, int depth, StringBuilder sb)
    {
        if (v.Visibility != ViewStates.Visible) return;
        var indent = new string(' ', depth * 2);
        switch (v) {
            case Toolbar toolbar:
                sb.Append(indent).Append(toolbar.ShowsUp ? "<- " : "").Append("== ").Append(toolbar.Title).Append(" ==");
                for (int i = 0; toolbar.Menu != null && i < toolbar.Menu.Size(); i++) {
                    var item = toolbar.Menu.GetItem(i)!;
                    if (!item.IsVisible) continue;
                    var badge = toolbar.Badges.GetValueOrDefault(item.ItemId) is { IsVisible: true } b ? b.NumberShown is { } n ? $" ({n})" : " (*)" : "";
                    sb.Append($"  [{item.TitleFormatted}{badge}]");
                }
                sb.AppendLine();
                return;
            case RecyclerView list:
                foreach (var item in list.Children) {
                    var parts = new List<string>();
                    var nested = new List<RecyclerView>();
                    Collect(item, parts, nested, true);
                    if (parts.Count > 0) sb.Append(indent).Append("- ").AppendLine(string.Join(" | ", parts));
                    foreach (var n in nested) Print(n, depth + 1, sb);
                }
                return;
            case TextView t:
                if (Text(t) is { Length: > 0 } text) sb.Append(indent).AppendLine(text);
                return;
            case ViewGroup g:
                if (v.GetType().Name == "MapView") break;
                var own = g.Children.OfType<TextView>().Where(c => c.Visibility == ViewStates.Visible).Select(Text).Where(s => s.Length > 0).ToArray();
                if (own.Length > 0) sb.Append(indent).AppendLine(string.Join(" | ", own));
                foreach (var c in g.Children.Where(c => c is not TextView)) Print(c, depth, sb);
                return;
        }
        if (v.GetType().Name == "MapView") sb.Append(indent).AppendLine($"[map{(v.Width > 0 ? $" {v.Width}x{v.Height}" : "")}]");
    }

    static void Collect(View v, List<string> parts, List<RecyclerView> nested, bool root)
    {
        if (v.Visibility != ViewStates.Visible) return;
        if (v is RecyclerView r && !root) { nested.Add(r); return; }
        if (v is TextView t && Text(t) is { Length: > 0 } text) parts.Add(text);
        if (v is ViewGroup g) foreach (var c in g.Children) Collect(c, parts, nested, false);
    }
}
