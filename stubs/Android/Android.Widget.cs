// Stand-in for Android.Widget as used by the app: text views and buttons that keep their text, linear and
// frame layouts, a time picker, and toasts that print what they would show.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        public TextView(Context context) : this(context, null) { }
        public TextView(Context context, IAttributeSet? attrs) : this(context, attrs, 0) { }
        public TextView(Context context, IAttributeSet? attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public TextView(Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs?.GetAttributeValue(null, "text") is { } text) Text = AppResources.Text(text);
        }

        public string? Text { get; set; } = "";
        public Color? TextColor { get; private set; }
        public Java.Util.Locale? TextLocale { get; set; }
        public Typeface? Typeface { get; set; }

        public void SetText(int resid) => Text = Context!.Resources!.GetString(resid);
        public void SetTextColor(Color color) => TextColor = color;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet? attrs) : base(context, attrs) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet? attrs) : base(context, attrs) { }
    }

    /// <summary>Stacks its children vertically or horizontally; weighted children share the space left.</summary>
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
            Orientation = attrs?.GetAttributeValue(null, "orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
        }

        public Orientation Orientation { get; set; }

        internal override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(attrs);
        internal override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            new LayoutParams(Orientation == Orientation.Vertical ? MatchParentSize : WrapContentSize, WrapContentSize);

        const int MatchParentSize = ViewGroup.LayoutParams.MatchParent, WrapContentSize = ViewGroup.LayoutParams.WrapContent;

        /// <summary>
        /// Unlike Android's LinearLayout, which places children one after another, this stub lays
        /// every non-gone child out at (0,0) and sets only its size, ignoring padding, margins and
        /// gravity. For example, a vertical layout 1000 tall with a fixed 200 child and weights 1
        /// and 3 gives sizes 200, 200 and 600.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            bool vertical = Orientation == Orientation.Vertical;
            int length = vertical ? bottom - top : right - left, across = vertical ? right - left : bottom - top;
            var shown = Children.Where(c => c.Visibility != ViewStates.Gone).ToArray();
            int Along(View c) => vertical ? (c.LayoutParameters!.Height is var h && h == WrapContentSize ? c.WrapHeight : h) : c.LayoutParameters!.Width;
            float Weight(View c) => c.LayoutParameters is LayoutParams lp ? lp.Weight : 0;
            int used = shown.Where(c => Along(c) >= 0 && Weight(c) == 0).Sum(Along);
            var sharing = shown.Where(c => Weight(c) > 0 || Along(c) == MatchParentSize).ToArray();
            float weights = sharing.Sum(c => Math.Max(Weight(c), 1e-3f));
            foreach (var c in shown) {
                int size = sharing.Contains(c) ? (int)(Math.Max(0, length - used) * Math.Max(Weight(c), 1e-3f) / weights) : Math.Max(0, Along(c));
                int other = (vertical ? c.LayoutParameters!.Width : c.LayoutParameters!.Height) is var o && o >= 0 ? o : across;
                if (vertical) c.Layout(0, 0, other, size); else c.Layout(0, 0, size, other);
            }
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            internal LayoutParams(IAttributeSet attrs) : base(attrs)
            {
                if (attrs.GetAttributeValue(null, "layout_weight") is { } w) Weight = float.Parse(w, System.Globalization.CultureInfo.InvariantCulture);
            }

            public float Weight { get; set; }
        }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }

        public bool Is24HourView { get; private set; }
        public int Hour { get; set; }
        public int Minute { get; set; }
        public Java.Lang.Integer CurrentHour { get => Java.Lang.Integer.ValueOf(Hour); set => Hour = value.IntValue(); }
        public Java.Lang.Integer CurrentMinute { get => Java.Lang.Integer.ValueOf(Minute); set => Minute = value.IntValue(); }

        public void SetIs24HourView(Java.Lang.Boolean? is24HourView) => Is24HourView = is24HourView?.BooleanValue() ?? false;
    }

    /// <summary>Prints "[toast] text" when shown.</summary>
    public sealed class Toast : Java.Lang.Object
    {
        readonly string _text;
        Toast(string text) => _text = text;

        /// <summary>
        /// The context and duration are ignored here. Show prints to the console instead of putting
        /// the text on screen for a short or long time as Android does.
        /// </summary>
        public static Toast MakeText(Context? context, int resId, ToastLength duration) => new(Resources.Instance.GetString(resId));

        public void Show() => Console.WriteLine($"[toast] {_text}");
    }
}
