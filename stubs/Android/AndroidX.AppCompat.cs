// Stand-in for AndroidX.AppCompat (.App and .Widget) as used by the app: the activity with a toolbar as
// its action bar, and alert dialogs that print what they would show ("[dialog] ...") and stay open until
// a button is pressed or they are dismissed.
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.Badge;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : FragmentActivity
    {
        ActionBar? _actionBar;

        public ActionBar? SupportActionBar => _actionBar;

        public void SetSupportActionBar(Toolbar? toolbar)
        {
            _actionBar = toolbar is null ? null : new ToolbarActionBar(toolbar);
            if (toolbar is null) return;
            toolbar.Menu = OptionsMenu;
            toolbar.Title ??= Title;
        }

        /// <summary>
        /// This stub always returns false. AppCompat's version goes up to a declared parent
        /// activity and then returns true.
        /// </summary>
        public virtual bool OnSupportNavigateUp() => false;
    }

    public abstract class ActionBar : Java.Lang.Object
    {
        public abstract string? Title { get; set; }
        public abstract void SetDisplayHomeAsUpEnabled(bool showHomeAsUp);
    }

    sealed class ToolbarActionBar(Toolbar toolbar) : ActionBar
    {
        public override string? Title { get => toolbar.Title; set => toolbar.Title = value; }
        public override void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => toolbar.ShowsUp = showHomeAsUp;
    }

    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;

        /// <summary>The dialogs on screen, the last on top.</summary>
        internal static readonly List<AlertDialog> Showing = [];

        internal string? Title { get; init; }
        internal string? Message { get; init; }
        internal View? View { get; init; }
        internal SortedDictionary<int, (string Label, Action<AlertDialog>? OnClick)> Buttons { get; init; } = [];
        /// <summary>Items to choose from (list preferences); choosing one runs OnItem.</summary>
        internal string[] Items { get; init; } = [];
        internal Action<AlertDialog, int>? OnItem { get; init; }
        internal Action? OnDismiss { get; set; }

        /// <summary>
        /// Nothing is drawn here: the dialog joins Showing, its text is printed, and it stays until
        /// Press or Dismiss, whereas Android opens a window.
        /// </summary>
        internal void Show()
        {
            lock (Showing) Showing.Add(this);
            Console.WriteLine($"[dialog] {Describe()}");
        }

        internal string Describe()
        {
            var text = string.Join(": ", new[] { Title, Message?.ReplaceLineEndings(" / ") }.Where(t => !string.IsNullOrEmpty(t)));
            if (View is Android.Widget.TimePicker picker) text += $" {picker.Hour:D2}:{picker.Minute:D2}";
            else if (View is Android.Widget.TextView edit) text += $" \"{edit.Text}\"";
            return text + string.Concat(Items.Select(i => $" ({i})")) + string.Concat(Buttons.Values.Select(b => $" [{b.Label}]"));
        }

        /// <summary>Presses a button (AlertDialog.ButtonPositive...), then the dialog goes away.</summary>
        internal void Press(int which)
        {
            if (!Buttons.TryGetValue(which, out var button)) throw new ArgumentException("The dialog has no such button.");
            button.OnClick?.Invoke(this);
            Dismiss();
        }

        internal void Choose(int index) => OnItem?.Invoke(this, index);

        /// <summary>Types into the dialog's view: a time ("HH:mm") into a time picker, text into an edit box.</summary>
        internal void Enter(string text)
        {
            switch (View) {
                case Android.Widget.TimePicker picker:
                    var t = TimeOnly.ParseExact(text, "H:mm", System.Globalization.CultureInfo.InvariantCulture);
                    (picker.Hour, picker.Minute) = (t.Hour, t.Minute);
                    break;
                case Android.Widget.TextView edit: edit.Text = text; break;
                default: throw new InvalidOperationException("The dialog has nothing to type into.");
            }
        }

        public void Dismiss()
        {
            lock (Showing) if (!Showing.Remove(this)) return;
            OnDismiss?.Invoke();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context? _context;
            string? _title, _message;
            View? _view;
            string[] _items = [];
            Action<AlertDialog, int>? _onItem;
            readonly SortedDictionary<int, (string, Action<AlertDialog>?)> _buttons = [];

            /// <summary>
            /// The context is only stored and never read, whereas Android's builder takes the
            /// dialog's theme from it.
            /// </summary>
            public Builder(Context? context) => _context = context;

            public Builder SetTitle(int titleId) { _title = Resources.Instance.GetString(titleId); return this; }
            public Builder SetTitle(string? title) { _title = title; return this; }
            public Builder SetMessage(string? message) { _message = message; return this; }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs>? handler) => Button(ButtonPositive, textId, handler);
            public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener? listener) => Button(ButtonPositive, textId, listener);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs>? handler) => Button(ButtonNegative, textId, handler);
            public Builder SetNegativeButton(int textId, IDialogInterfaceOnClickListener? listener) => Button(ButtonNegative, textId, listener);
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs>? handler) => Button(ButtonNeutral, textId, handler);
            public Builder SetNeutralButton(int textId, IDialogInterfaceOnClickListener? listener) => Button(ButtonNeutral, textId, listener);

            Builder Button(int which, int textId, EventHandler<DialogClickEventArgs>? handler)
            {
                _buttons[which] = (Resources.Instance.GetString(textId), handler is null ? null : d => handler(d, new DialogClickEventArgs(which)));
                return this;
            }

            Builder Button(int which, int textId, IDialogInterfaceOnClickListener? listener)
            {
                _buttons[which] = (Resources.Instance.GetString(textId), listener is null ? null : d => listener.OnClick(d, which));
                return this;
            }

            internal Builder SetButton(int which, string label, Action<AlertDialog>? onClick) { _buttons[which] = (label, onClick); return this; }
            internal Builder SetView(View? view) { _view = view; return this; }
            internal Builder SetItems(string[] items, Action<AlertDialog, int> onItem) { (_items, _onItem) = (items, onItem); return this; }

            public AlertDialog Create() => new() { Title = _title, Message = _message, View = _view, Buttons = new(_buttons), Items = _items, OnItem = _onItem };

            /// <summary>Each call shows a new dialog made from the builder's current settings.</summary>
            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>The app bar: a title, an up arrow, and the activity's menu with any badges on its items.</summary>
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
            if (attrs?.GetAttributeValue(null, "title") is { } title) Title = AppResources.Text(title);
        }

        public string? Title { get; set; }
        internal bool ShowsUp { get; set; }
        /// <summary>
        /// The height is fixed at 56dp here, whereas a real Toolbar takes it from its content and
        /// the theme's action bar size.
        /// </summary>
        internal override int WrapHeight => (int)AppResources.Dimension("56dp");
        internal Android.Views.Menu? Menu { get; set; }
        internal Dictionary<int, BadgeDrawable> Badges { get; } = [];
    }
}
