// Stand-in for Android.Views as used by the app: views that keep their state, view groups, a layout
// inflater that builds views from the app's layout XML, menus from its menu XML, and touch events.
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using AndroidX.Fragment.App;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum LayerType { None = 0, Software = 1, Hardware = 2 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, PointerDown = 5, PointerUp = 6 }

    public class View : Java.Lang.Object
    {
        int _width, _height;

        public View(Context context) : this(context, null) { }
        public View(Context context, IAttributeSet? attrs) : this(context, attrs, 0) { }
        public View(Context context, IAttributeSet? attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public View(Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes)
        {
            Context = context;
            if (attrs is null) return;
            if (attrs.GetAttributeValue(null, "id") is { } id) Id = AppResources.IdFromReference(id);
            Visibility = attrs.GetAttributeValue(null, "visibility") switch {
                "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible,
            };
            if (attrs.GetAttributeValue(null, "background") is { } background) Background = DrawableInflater.FromAttribute(background);
        }

        public Context? Context { get; }
        public int Id { get; set; } = -1;
        public ViewStates Visibility { get; set; }
        public Drawable? Background { get; set; }
        public ColorStateList? BackgroundTintList { get; set; }
        public bool Activated { get; set; }
        public bool Selected { get; set; }
        public bool ClipToOutline { get; set; }
        public ViewGroup.LayoutParams? LayoutParameters { get; set; }
        public LayerType LayerType { get; private set; }
        public int Width => _width;
        public int Height => _height;
        internal ViewGroup? ParentView { get; set; }
        internal (int Left, int Top, int Right, int Bottom) Padding { get; private set; }
        /// <summary>The height a wrap_content view takes in a vertical layout (only bars have one here).</summary>
        internal virtual int WrapHeight => 0;

        public event EventHandler? Click;

        /// <summary>Whether anything listens for clicks on this view.</summary>
        internal bool IsClickable => Click != null;

        public bool PerformClick()
        {
            var click = Click;
            click?.Invoke(this, EventArgs.Empty);
            return click != null;
        }

        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : DrawableInflater.Load(resid);
        public void SetPadding(int left, int top, int right, int bottom) => Padding = (left, top, right, bottom);
        /// <summary>
        /// The paint is ignored here; Android applies it when compositing the layer.
        /// </summary>
        public void SetLayerType(LayerType layerType, Paint? paint) => LayerType = layerType;

        /// <summary>Raised when a view asks to be drawn again (from any thread).</summary>
        internal static event Action<View>? Invalidated;
        /// <summary>
        /// Nothing is redrawn here; only the Invalidated event is raised, whereas Android later
        /// calls OnDraw on the UI thread.
        /// </summary>
        public void Invalidate() => Invalidated?.Invoke(this);
        public void PostInvalidate() => Invalidated?.Invoke(this);
        public bool Post(Action action) { Looper.MainLooper.Post(action); return true; }

        public virtual bool OnTouchEvent(MotionEvent? e) => false;

        protected virtual void OnDraw(Canvas? canvas) { }
        public void Draw(Canvas canvas) => OnDraw(canvas);

        public void Layout(int l, int t, int r, int b)
        {
            (_width, _height) = (r - l, b - t);
            // Changed is always true here; Android passes true only when the size or position
            // changed.
            OnLayout(true, l, t, r, b);
        }
        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        public View? FindViewById(int id) => FindViewTraversal(id);

        public T? FindViewById<T>(int id) where T : View => FindViewTraversal(id) switch {
            null => null,
            T t => t,
            var v => throw new InvalidCastException($"View {AppResources.Lookup(id)?.Name ?? id.ToString()} is a {v.GetType().FullName}, not a {typeof(T).FullName}."),
        };

        internal virtual View? FindViewTraversal(int id) => Id == id ? this : null;
    }

    public abstract class ViewGroup : View
    {
        readonly List<View> _children = [];

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet? attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet? attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public int ChildCount { get { lock (_children) return _children.Count; } }
        public View? GetChildAt(int index) { lock (_children) return index >= 0 && index < _children.Count ? _children[index] : null; }
        internal View[] Children { get { lock (_children) return [.. _children]; } }

        public void AddView(View? child) => AddView(child, -1);

        public void AddView(View? child, int index)
        {
            ArgumentNullException.ThrowIfNull(child);
            if (child.ParentView != null) throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters ??= GenerateDefaultLayoutParams();
            lock (_children) _children.Insert(index < 0 ? _children.Count : index, child);
            child.ParentView = this;
        }

        public void RemoveView(View? view)
        {
            if (view is null) return;
            lock (_children) if (!_children.Remove(view)) return;
            view.ParentView = null;
        }

        public void RemoveAllViews()
        {
            foreach (var child in Children) RemoveView(child);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent? ev) => false;

        internal virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new(attrs);
        internal virtual LayoutParams GenerateDefaultLayoutParams() => new(LayoutParams.WrapContent, LayoutParams.WrapContent);

        internal override View? FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var child in Children)
                if (child.FindViewTraversal(id) is { } found) return found;
            return null;
        }

        /// <summary>Each shown child gets its own size, or the group's for match_parent and wrap_content.</summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            // Android's ViewGroup leaves OnLayout abstract; this stub places every shown child at
            // the origin, so children never get offsets.
            foreach (var child in Children.Where(c => c.Visibility != ViewStates.Gone)) {
                var lp = child.LayoutParameters!;
                child.Layout(0, 0, lp.Width >= 0 ? lp.Width : right - left, lp.Height >= 0 ? lp.Height : bottom - top);
            }
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) => (Width, Height) = (width, height);

            internal LayoutParams(IAttributeSet attrs)
            {
                Width = Size(attrs.GetAttributeValue(null, "layout_width"));
                Height = Size(attrs.GetAttributeValue(null, "layout_height"));
            }

            public int Width { get; set; }
            public int Height { get; set; }

            static int Size(string? value) => value switch {
                null or "wrap_content" => WrapContent,
                "match_parent" or "fill_parent" => MatchParent,
                "?attr/actionBarSize" or "?android:attr/actionBarSize" => (int)AppResources.Dimension("56dp"),
                _ when value.StartsWith('?') => WrapContent,
                _ => (int)AppResources.Dimension(value),
            };
        }
    }

    public interface IMenu
    {
        int Size();
        IMenuItem? GetItem(int index);
        IMenuItem? FindItem(int id);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        bool IsVisible { get; }
        Java.Lang.ICharSequence? TitleFormatted { get; }
    }

    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        readonly List<Item> _items = [];

        public int Size() { lock (_items) return _items.Count; }
        public IMenuItem? GetItem(int index) { lock (_items) return _items[index]; }
        public IMenuItem? FindItem(int id) { lock (_items) return _items.Find(i => i.ItemId == id); }
        public void Add(Item item) { lock (_items) _items.Add(item); }
        public void Clear() { lock (_items) _items.Clear(); }

        internal sealed class Item(int id, string title, bool visible) : Java.Lang.Object, IMenuItem
        {
            public int ItemId => id;
            public bool IsVisible => visible;
            public Java.Lang.ICharSequence? TitleFormatted => new Java.Lang.String(title);
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context) { }

        public void Inflate(int menuRes, IMenu? menu)
        {
            // Only this stub's own menu is filled and only top-level items are read; Android fills
            // any menu and also follows groups and submenus.
            if (menu is not Menu m) return;
            foreach (var item in AppResources.Xml(menuRes, "menu").Root!.Elements().Where(e => e.Name.LocalName == "item")) {
                var attrs = new XmlAttributeSet(item);
                m.Add(new Menu.Item(
                    attrs.GetAttributeValue(null, "id") is { } id ? AppResources.IdFromReference(id) : 0,
                    AppResources.Text(attrs.GetAttributeValue(null, "title") ?? ""),
                    attrs.GetAttributeValue(null, "visible") is not { } v || AppResources.Bool(v)));
            }
        }
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        readonly (int Id, float X, float Y)[] _pointers;

        internal MotionEvent(MotionEventActions action, int actionIndex, params (int Id, float X, float Y)[] pointers) =>
            (ActionMasked, ActionIndex, _pointers) = (action, actionIndex, pointers);

        public MotionEventActions ActionMasked { get; }
        public int ActionIndex { get; }
        public int PointerCount => _pointers.Length;
        public float GetX() => _pointers[0].X;
        public float GetY() => _pointers[0].Y;
        public float GetX(int pointerIndex) => _pointers[pointerIndex].X;
        public float GetY(int pointerIndex) => _pointers[pointerIndex].Y;
        public int GetPointerId(int pointerIndex) => _pointers[pointerIndex].Id;
    }

    /// <summary>Builds views from layout XML: element names are view classes (framework short names,
    /// AndroidX/Material Java names, or the app's classes by Java or .NET name), &lt;include&gt; and
    /// &lt;merge&gt; are followed, and &lt;fragment&gt;/FragmentContainerView add their fragment.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        internal LayoutInflater(Context context) => Context = context;

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new(context);

        public View? Inflate(int resource, ViewGroup? root, bool attachToRoot) =>
            Inflate(AppResources.Xml(resource, "layout").Root!, root, attachToRoot);

        View Inflate(XElement e, ViewGroup? root, bool attachToRoot)
        {
            if (e.Name.LocalName == "merge") {
                if (root is null || !attachToRoot) throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(e, root);
                return root;
            }
            var attrs = new XmlAttributeSet(e);
            var view = CreateView(e, attrs);
            if (root != null) view.LayoutParameters = root.GenerateLayoutParams(attrs);
            InflateChildren(e, view as ViewGroup);
            if (root != null && attachToRoot) {
                root.AddView(view);
                AddFragment(e, attrs, view);
                return root;
            }
            return view;
        }

        void InflateChildren(XElement parentElement, ViewGroup? parent)
        {
            foreach (var e in parentElement.Elements()) {
                if (parent is null) throw new InvalidOperationException($"{parentElement.Name.LocalName} is not a ViewGroup and cannot hold {e.Name.LocalName}.");
                // Skipped here; Android gives focus to the enclosing view.
                if (e.Name.LocalName == "requestFocus") continue;
                if (e.Name.LocalName == "include") {
                    var layout = AppResources.Xml("layout", (e.Attribute("layout")?.Value ?? "").Split('/').Last()).Root!;
                    var included = Inflate(layout, parent, true);
                    // Only the include's id is carried over; Android also applies its visibility
                    // and layout attributes to the included view.
                    if (layout.Name.LocalName != "merge" && parent.GetChildAt(parent.ChildCount - 1) is { } last &&
                        new XmlAttributeSet(e).GetAttributeValue(null, "id") is { } includeId)
                        last.Id = AppResources.IdFromReference(includeId);
                    continue;
                }
                var attrs = new XmlAttributeSet(e);
                var view = CreateView(e, attrs);
                view.LayoutParameters = parent.GenerateLayoutParams(attrs);
                parent.AddView(view);
                InflateChildren(e, view as ViewGroup);
                AddFragment(e, attrs, view);
            }
        }

        /// <summary>A &lt;fragment&gt; or FragmentContainerView naming a fragment class gets that fragment.</summary>
        void AddFragment(XElement e, IAttributeSet attrs, View view)
        {
            if (view is not FragmentContainerView || (attrs.GetAttributeValue(null, "name") ?? attrs.GetAttributeValue(null, "class")) is not { } name) return;
            if (Context is not FragmentActivity activity) throw new InvalidOperationException("Fragments can only be inflated by a FragmentActivity.");
            activity.SupportFragmentManager.AddFromLayout(name, view.Id, attrs);
        }

        View CreateView(XElement e, IAttributeSet attrs)
        {
            var name = e.Name.LocalName switch {
                "view" => attrs.GetAttributeValue(null, "class") ?? "View",
                "fragment" => typeof(FragmentContainerView).FullName!,
                var n => n,
            };
            var type = JavaTypes.Find(name) ?? Fallback(name, e.HasElements);
            if (!typeof(View).IsAssignableFrom(type)) throw new InvalidOperationException($"Binary XML: class {name} is not a view.");
            var ctor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, [typeof(Context), typeof(IAttributeSet)]);
            try {
                // Without a (Context, IAttributeSet) constructor this falls back to one taking
                // only Context; Android's inflater fails instead.
                return ctor != null ? (View)ctor.Invoke([Context, attrs]) : (View)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, [Context], null)!;
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null) {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Classes this stand-in lacks (layouts, cards, scroll views, image views) act as a plain
        /// container or view; names of the app's own classes must resolve.</summary>
        static Type Fallback(string name, bool hasChildren)
        {
            // Android instead fails to inflate a class it cannot find.
            if (!name.Contains('.') || name.StartsWith("android", StringComparison.Ordinal) || name.StartsWith("com.google.android", StringComparison.Ordinal)) {
                if (name.EndsWith("TextView", StringComparison.Ordinal)) return typeof(Android.Widget.TextView);
                if (name.EndsWith("Button", StringComparison.Ordinal)) return typeof(Android.Widget.Button);
                return hasChildren || name.EndsWith("Layout", StringComparison.Ordinal) ? typeof(Android.Widget.FrameLayout) : typeof(View);
            }
            throw new InvalidOperationException($"Binary XML: Error inflating class {name}: no such class in the loaded assemblies.");
        }
    }

    internal sealed class XmlAttributeSet(XElement element) : IAttributeSet
    {
        static readonly XNamespace s_android = "http://schemas.android.com/apk/res/android";
        readonly XAttribute[] _attributes = [.. element.Attributes().Where(a => !a.IsNamespaceDeclaration)];

        public int AttributeCount => _attributes.Length;
        public string? GetAttributeName(int index) => _attributes[index].Name.LocalName;

        /// <summary>With no namespace given, an android: attribute is preferred over one of another namespace.</summary>
        public string? GetAttributeValue(string? namespaceUri, string? name) =>
            (namespaceUri != null ? _attributes.FirstOrDefault(a => a.Name == XName.Get(name!, namespaceUri))
            : _attributes.FirstOrDefault(a => a.Name == s_android + name!) ?? _attributes.FirstOrDefault(a => a.Name.LocalName == name))?.Value;
    }

    /// <summary>Finds the .NET class of a Java class name: by [Register] name, or by full name ignoring case
    /// (so "androidx.recyclerview.widget.RecyclerView" finds AndroidX.RecyclerView.Widget.RecyclerView and
    /// "com.google.android.material.button.MaterialButton" the Material one); short names are framework views.</summary>
    internal static class JavaTypes
    {
        static Dictionary<string, Type> s_map = new(StringComparer.OrdinalIgnoreCase);
        static int s_assemblyCount;

        public static Type? Find(string name)
        {
            if (!name.Contains('.')) return Lookup("android.widget." + name) ?? Lookup("android.views." + name);
            if (name.StartsWith("android.view.", StringComparison.Ordinal)) name = "android.views." + name[13..];
            return Lookup(name) ?? (name.StartsWith("com.", StringComparison.Ordinal) ? Lookup(name[4..]) : null);
        }

        static Type? Lookup(string name)
        {
            lock (s_map) {
                if (s_map.TryGetValue(name, out var t)) return t;
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (assemblies.Length == s_assemblyCount) return null;
                s_assemblyCount = assemblies.Length;
                foreach (var a in assemblies.Where(a => !a.IsDynamic && a.GetName().Name is { } n && !n.StartsWith("System", StringComparison.Ordinal) && !n.StartsWith("Microsoft", StringComparison.Ordinal)))
                    foreach (var type in Types(a)) {
                        if (type.FullName is { } full && !type.IsNested) s_map.TryAdd(full, type);
                        if (type.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false) is { } reg) s_map.TryAdd(reg.Name, type);
                    }
                return s_map.GetValueOrDefault(name);
            }
        }

        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.OfType<Type>(); }
        }
    }
}
