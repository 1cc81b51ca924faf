// Stand-in for the Material Components (Google.Android.Material) and Flexbox (Google.Android.Flexbox)
// types the app uses: badges on toolbar menu items, the bottom sheet behaviour, buttons with icons, the
// dialog builder, the list divider, and the flexbox list layout.
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

namespace Google.Android.Material.Badge
{
    public sealed class BadgeDrawable : Java.Lang.Object
    {
        public static BadgeDrawable Create(Context? context) => new();

        public bool IsVisible { get; private set; } = true;
        public int? NumberShown { get; private set; }
        public int Number { get => NumberShown ?? 0; set => NumberShown = value; }

        public void SetVisible(bool visible) => IsVisible = visible;
        public void ClearNumber() => NumberShown = null;
    }

    public static class BadgeUtils
    {
        public static void AttachBadgeDrawable(BadgeDrawable badgeDrawable, Toolbar toolbar, int menuItemId) => toolbar.Badges[menuItemId] = badgeDrawable;
    }
}

namespace Google.Android.Material.BottomSheet
{
    /// <summary>The sheet's state; setting it tells the callbacks (and how far the sheet is open).</summary>
    public sealed class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateExpanded = 3;
        public const int StateCollapsed = 4;
        public const int StateHidden = 5;

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<View, BottomSheetBehavior> s_behaviors = [];
        readonly View _sheet;
        readonly List<BottomSheetCallback> _callbacks = [];
        int _state = StateCollapsed;

        BottomSheetBehavior(View sheet) => _sheet = sheet;

        /// <summary>
        /// Any view gets a behavior here, one per view, whereas the library's From throws unless
        /// the view's layout params carry a BottomSheetBehavior.
        /// </summary>
        public static BottomSheetBehavior From(View view) => s_behaviors.GetValue(view, v => new(v));

        public int State
        {
            get => _state;
            // The callbacks run at once with only the final offset and state, whereas the library
            // animates through a settling state once the sheet is laid out.
            set {
                if (_state == value) return;
                _state = value;
                foreach (var c in _callbacks.ToArray()) {
                    c.OnSlide(_sheet, value == StateExpanded ? 1f : value == StateHidden ? -1f : 0f);
                    c.OnStateChanged(_sheet, value);
                }
            }
        }

        public void AddBottomSheetCallback(BottomSheetCallback callback) => _callbacks.Add(callback);

        public abstract class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }
}

namespace Google.Android.Material.Button
{
    public class MaterialButton : global::Android.Widget.Button
    {
        public MaterialButton(Context context) : base(context) { }
        public MaterialButton(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
            if (attrs?.GetAttributeValue(null, "icon") is { } icon && icon.StartsWith('@')) IconName = icon.Split('/').Last();
        }

        /// <summary>The name of the icon's drawable resource.</summary>
        internal string? IconName { get; private set; }

        public void SetIconResource(int iconResourceId) => IconName = AppResources.Name(iconResourceId, "drawable");
    }
}

namespace Google.Android.Material.Dialog
{
    public class MaterialAlertDialogBuilder(Context? context) : AndroidX.AppCompat.App.AlertDialog.Builder(context);
}

namespace Google.Android.Material.Divider
{
    public class MaterialDividerItemDecoration : RecyclerView.ItemDecoration
    {
        /// <summary>
        /// Both arguments are ignored and no divider is drawn, unlike the library class.
        /// </summary>
        public MaterialDividerItemDecoration(Context? context, int orientation) { }
    }
}

namespace Google.Android.Flexbox
{
    public static class AlignItems
    {
        public const int Baseline = 3;
    }

    public class FlexboxLayoutManager : RecyclerView.LayoutManager
    {
        public FlexboxLayoutManager(Context? context) { }

        public int AlignItems { get; set; }
    }
}
