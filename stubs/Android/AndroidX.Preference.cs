// Stand-in for AndroidX.Preference as used by the app: the default shared preferences, preference screens
// inflated from the app's preference XML into Preference objects bound to those preferences (defaults
// written on first show, as AndroidX does), shown as a list of rows that a tap toggles, opens a dialog for,
// or navigates from.
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

namespace AndroidX.Preference
{
    public static class PreferenceManager
    {
        public static ISharedPreferences? GetDefaultSharedPreferences(Context? context) => SharedPreferencesImpl.Get("default");
    }

    /// <summary>The kind of value a built-in preference element stores.</summary>
    internal enum PreferenceKind { None, Bool, String, Int, Set }

    public class Preference : Java.Lang.Object
    {
        public Preference(Context context) : this(context, null) { }
        public Preference(Context context, IAttributeSet? attrs) : this(context, attrs, 0) { }
        public Preference(Context context, IAttributeSet? attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        /// <summary>
        /// defStyleAttr and defStyleRes are ignored, and only the key, title and fragment
        /// attributes are read here, whereas AndroidX applies the style and reads many more
        /// attributes.
        /// </summary>
        public Preference(Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes)
        {
            Context = context;
            Attrs = attrs;
            Key = Attr("key");
            Title = Attr("title") is { } t ? AppResources.Text(t) : null;
            Fragment = Attr("fragment");
        }

        internal IAttributeSet? Attrs { get; }
        internal string? Attr(string name) => Attrs?.GetAttributeValue(null, name);
        internal PreferenceKind Kind { get; set; }
        internal ISharedPreferences SharedPreferences => PreferenceManager.GetDefaultSharedPreferences(Context)!;
        internal event Action? Changed;

        public Context Context { get; }
        public string? Key { get; set; }
        public string? Title { get; set; }
        public string? Fragment { get; set; }
        public ISummaryProvider? SummaryProvider { get; set; }

        protected bool PersistString(string? value)
        {
            if (Key is null) return false;
            using var edit = SharedPreferences.Edit()!;
            edit.PutString(Key, value)!.Apply();
            return true;
        }

        protected string? GetPersistedString(string? defaultReturnValue) => Key is null ? defaultReturnValue : SharedPreferences.GetString(Key, defaultReturnValue);

        protected void NotifyChanged() => Changed?.Invoke();
        internal void Refresh() => Changed?.Invoke();
        internal void Unbind() => Changed = null;

        protected virtual void OnSetInitialValue(Java.Lang.Object? defaultValue) { }

        /// <summary>
        /// On first show a built-in preference writes its android:defaultValue if nothing is stored; a
        /// preference class of the app hears OnSetInitialValue when a value is stored (its default, which
        /// only built-in classes read from the XML, is null).
        /// </summary>
        internal void DispatchSetInitialValue()
        {
            if (Key is null) return;
            var stored = SharedPreferences.Contains(Key);
            if (Kind == PreferenceKind.None) {
                if (stored) OnSetInitialValue(null);
                return;
            }
            if (stored || Attr("defaultValue") is not { } d) return;
            using var edit = SharedPreferences.Edit()!;
            _ = Kind switch {
                PreferenceKind.Bool => edit.PutBoolean(Key, AppResources.Bool(d)),
                PreferenceKind.Int => edit.PutInt(Key, (int)AppResources.Dimension(d)),
                PreferenceKind.Set => edit.PutStringSet(Key, d.StartsWith("@array/", StringComparison.Ordinal)
                    ? [.. AppResources.Value("array", d[7..]).Elements("item").Select(i => AppResources.Text(i.Value))] : [d]),
                _ => edit.PutString(Key, AppResources.Text(d)),
            };
            edit.Apply();
        }

        /// <summary>The entry shown for a stored value of a list.</summary>
        internal string EntryOf(string value) => System.Array.IndexOf(EntryValues, value) is var i and >= 0 && i < Entries.Length ? Entries[i] : value;

        internal string[] Entries => Array("entries");
        internal string[] EntryValues => Array("entryValues");
        string[] Array(string attr) => Attr(attr) is { } a && a.StartsWith("@array/", StringComparison.Ordinal)
            ? [.. AppResources.Value("array", a[7..]).Elements("item").Select(i => AppResources.Text(i.Value))] : [];

        /// <summary>The summary line: the summary provider's, else the chosen entry of a list with
        /// app:useSimpleSummaryProvider, else the summary attribute.</summary>
        internal string? Summary
        {
            get {
                if (SummaryProvider != null) return SummaryProvider.ProvideSummaryFormatted(this)?.ToString();
                if (Attr("useSimpleSummaryProvider") is { } simple && AppResources.Bool(simple) && Key != null) {
                    return SharedPreferences.GetString(Key, null) is { } value ? EntryOf(value) : null;
                }
                return Attr("summary") is { } s ? AppResources.Text(s) : null;
            }
        }

        /// <summary>The stored value as shown beside the title: on/off, a number, or the count of chosen items.</summary>
        internal string? ValueText => Key is null ? null : Kind switch {
            PreferenceKind.Bool => SharedPreferences.GetBoolean(Key, false) ? "on" : "off",
            PreferenceKind.Int => SharedPreferences.GetInt(Key, 0).ToString(System.Globalization.CultureInfo.InvariantCulture),
            PreferenceKind.Set => string.Join(", ", (SharedPreferences.GetStringSet(Key, null) ?? []).Select(EntryOf)),
            _ => null,
        };

        public interface ISummaryProvider
        {
            Java.Lang.ICharSequence? ProvideSummaryFormatted(Preference preference);
        }
    }

    /// <summary>A category or screen: a titled group of preferences.</summary>
    internal sealed class PreferenceGroup(Context context, IAttributeSet? attrs) : Preference(context, attrs)
    {
        public List<Preference> Children { get; } = [];
    }

    public class DialogPreference : Preference
    {
        public DialogPreference(Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
    }

    public abstract class PreferenceFragmentCompat : AndroidX.Fragment.App.Fragment
    {
        PreferenceGroup? _root;
        readonly Listener _listener;

        protected PreferenceFragmentCompat() => _listener = new(this);

        public abstract void OnCreatePreferences(Bundle? savedInstanceState, string? rootKey);

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // rootKey is always null in this stub; AndroidX passes the fragment's preference-root
            // argument so that a nested screen can be shown.
            OnCreatePreferences(savedInstanceState, null);
        }

        /// <summary>Inflates a preference XML file: element names are the AndroidX preference classes or the app's.</summary>
        public void SetPreferencesFromResource(int preferencesResId, string? key)
        {
            // The key argument is ignored, so the whole file is always shown, whereas AndroidX
            // roots the hierarchy at the preference with that key.
            var root = AppResources.Xml(preferencesResId, "xml").Root!;
            _root = (PreferenceGroup)Inflate(new XmlAttributeSet(root), root);
            foreach (var p in All(_root)) p.DispatchSetInitialValue();
        }

        Preference Inflate(XmlAttributeSet attrs, System.Xml.Linq.XElement e)
        {
            var context = Context!;
            var name = e.Name.LocalName;
            Preference p = name switch {
                "PreferenceScreen" or "PreferenceCategory" => new PreferenceGroup(context, attrs),
                "SwitchPreferenceCompat" or "SwitchPreference" or "CheckBoxPreference" => new Preference(context, attrs) { Kind = PreferenceKind.Bool },
                "SeekBarPreference" => new Preference(context, attrs) { Kind = PreferenceKind.Int },
                "ListPreference" or "DropDownPreference" or "EditTextPreference" => new DialogPreference(context, attrs, 0, 0) { Kind = PreferenceKind.String },
                "MultiSelectListPreference" => new DialogPreference(context, attrs, 0, 0) { Kind = PreferenceKind.Set },
                "Preference" => new Preference(context, attrs),
                _ => (Preference)Construct(JavaTypes.Find(name) ?? throw new InvalidOperationException($"Error inflating preference class {name}: no such class."), context, attrs),
            };
            if (p is PreferenceGroup g)
                foreach (var child in e.Elements()) g.Children.Add(Inflate(new XmlAttributeSet(child), child));
            return p;
        }

        static object Construct(Type type, Context context, IAttributeSet attrs)
        {
            try {
                return type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, [typeof(Context), typeof(IAttributeSet)])!.Invoke([context, attrs]);
            }
            catch (TargetInvocationException e) when (e.InnerException != null) {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static IEnumerable<Preference> All(Preference p) =>
            p is PreferenceGroup g ? g.Children.SelectMany(All).Prepend(p) : [p];

        internal Preference? FindPreference(string? key) => _root is null ? null : All(_root).FirstOrDefault(p => p.Key == key);

        /// <summary>A list of rows: each category's title, then for each preference its title, summary and value.</summary>
        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            var list = new LinearLayout(inflater.Context) { Orientation = Orientation.Vertical };
            foreach (var p in _root?.Children.SelectMany(All) ?? []) {
                if (p is PreferenceGroup) {
                    list.AddView(new TextView(inflater.Context) { Text = p.Title });
                    continue;
                }
                var row = new LinearLayout(inflater.Context) { Orientation = Orientation.Vertical };
                var title = new TextView(inflater.Context);
                var summary = new TextView(inflater.Context);
                var value = new TextView(inflater.Context);
                void Refresh()
                {
                    title.Text = p.Title;
                    (summary.Text, summary.Visibility) = p.Summary is { Length: > 0 } s ? (s, ViewStates.Visible) : ("", ViewStates.Gone);
                    (value.Text, value.Visibility) = p.ValueText is { } v ? (v, ViewStates.Visible) : ("", ViewStates.Gone);
                }
                Refresh();
                p.Changed += Refresh;
                row.AddView(title);
                row.AddView(summary);
                row.AddView(value);
                row.Click += (_, _) => OnPreferenceTreeClick(p);
                list.AddView(row);
            }
            PreferenceManager.GetDefaultSharedPreferences(Context)!.RegisterOnSharedPreferenceChangeListener(_listener);
            return list;
        }

        public override void OnDestroyView()
        {
            PreferenceManager.GetDefaultSharedPreferences(Context)!.UnregisterOnSharedPreferenceChangeListener(_listener);
            foreach (var p in _root is null ? [] : All(_root)) p.Unbind();
            base.OnDestroyView();
        }

        sealed class Listener(PreferenceFragmentCompat fragment) : Java.Lang.Object, ISharedPreferencesOnSharedPreferenceChangeListener
        {
            public void OnSharedPreferenceChanged(ISharedPreferences? sharedPreferences, string? key)
            {
                if (fragment.FindPreference(key) is { } p) p.Refresh();
            }
        }

        /// <summary>A tap: a switch toggles, a preference naming a fragment asks the activity to show it,
        /// a dialog preference goes to OnDisplayPreferenceDialog.</summary>
        void OnPreferenceTreeClick(Preference p)
        {
            if (p.Kind == PreferenceKind.Bool && p.Key != null) {
                using var edit = p.SharedPreferences.Edit()!;
                edit.PutBoolean(p.Key, !p.SharedPreferences.GetBoolean(p.Key, false))!.Apply();
            }
            else if (p.Fragment != null) {
                if (Activity is IOnPreferenceStartFragmentCallback callback) callback.OnPreferenceStartFragment(this, p);
            }
            else if (p is DialogPreference) OnDisplayPreferenceDialog(p);
        }

        /// <summary>The built-in dialogs: a list to choose one entry from, a multi-choice list, or an edit box.</summary>
        public virtual void OnDisplayPreferenceDialog(Preference preference)
        {
            var prefs = preference.SharedPreferences;
            var builder = new AlertDialog.Builder(Context).SetTitle(preference.Title);
            var values = preference.EntryValues;
            if (preference.Kind == PreferenceKind.String && values.Length > 0)
                builder.SetItems(preference.Entries, (d, i) => {
                    using (var edit = prefs.Edit()!) edit.PutString(preference.Key, values[i])!.Apply();
                    d.Dismiss();
                }).SetButton(AlertDialog.ButtonNegative, Resources.GetString(Android.Resource.String.Cancel), null);
            else if (preference.Kind == PreferenceKind.Set)
                builder.SetItems(preference.Entries, (d, i) => {
                    var set = new HashSet<string>(prefs.GetStringSet(preference.Key, null) ?? []);
                    if (!set.Remove(values[i])) set.Add(values[i]);
                    using var edit = prefs.Edit()!;
                    edit.PutStringSet(preference.Key, set)!.Apply();
                }).SetButton(AlertDialog.ButtonPositive, Resources.GetString(Android.Resource.String.Ok), null);
            else {
                var edit = new TextView(Context!) { Text = prefs.GetString(preference.Key, "") };
                builder.SetView(edit).SetButton(AlertDialog.ButtonNegative, Resources.GetString(Android.Resource.String.Cancel), null)
                    .SetButton(AlertDialog.ButtonPositive, Resources.GetString(Android.Resource.String.Ok), _ => {
                        using var e = prefs.Edit()!;
                        e.PutString(preference.Key, edit.Text)!.Apply();
                    });
            }
            builder.Show();
        }

        public interface IOnPreferenceStartFragmentCallback
        {
            bool OnPreferenceStartFragment(PreferenceFragmentCompat? caller, Preference? pref);
        }
    }

    /// <summary>A dialog editing one DialogPreference of the target fragment (found by the "key" argument).</summary>
    public abstract class PreferenceDialogFragmentCompat : DialogFragment
    {
        public DialogPreference? Preference { get; private set; }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Preference = (TargetFragment as PreferenceFragmentCompat)?.FindPreference(Arguments?.GetString("key")) as DialogPreference
                ?? throw new InvalidOperationException("Target fragment must implement TargetFragment interface");
        }

        protected virtual View? OnCreateDialogView(Context context) => null;
        protected virtual void OnBindDialogView(View view) { }
        public abstract void OnDialogClosed(bool positiveResult);

        internal override void ShowDialog()
        {
            var view = OnCreateDialogView(Context!);
            if (view != null) OnBindDialogView(view);
            bool positive = false;
            var dialog = new AlertDialog.Builder(Context).SetTitle(Preference!.Title).SetView(view)
                .SetButton(AlertDialog.ButtonPositive, Resources.GetString(Android.Resource.String.Ok), _ => positive = true)
                .SetButton(AlertDialog.ButtonNegative, Resources.GetString(Android.Resource.String.Cancel), null)
                .Create();
            dialog.OnDismiss = () => { OnDialogClosed(positive); OnDialogDismissed(); };
            dialog.Show();
        }
    }
}
