// Stand-in for AndroidX.Navigation (with .Fragment and .UI) as used by the app: a nav host fragment that
// follows the app's navigation graph XML, a controller that navigates by action or destination id with a
// back stack, and the action bar title/up set from the destination.
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.Navigation.Fragment;
using FragmentBase = AndroidX.Fragment.App.Fragment;

namespace AndroidX.Navigation
{
    /// <summary>One destination of a navigation graph and its actions (action id → destination, pop-up-to).</summary>
    internal sealed record NavDestination(int Id, string? ClassName, string? Label, Dictionary<int, (int Destination, int PopUpTo, bool Inclusive)> Actions);

    internal sealed class NavGraph
    {
        public int StartDestination { get; private set; }
        public Dictionary<int, NavDestination> Destinations { get; } = [];
        public Dictionary<int, (int Destination, int PopUpTo, bool Inclusive)> GlobalActions { get; } = [];

        /// <summary>Loads a graph named as "@navigation/x" (or "@xml/x").</summary>
        public static NavGraph Load(string reference)
        {
            var parts = reference.TrimStart('@').Split('/');
            var graph = new NavGraph();
            graph.StartDestination = graph.Read(AppResources.Xml(parts.Length > 1 ? parts[0] : "navigation", parts[^1]).Root!);
            return graph;
        }

        static string? Attr(XElement e, string name) => new XmlAttributeSet(e).GetAttributeValue(null, name);
        static int Ref(XElement e, string name) => Attr(e, name) is { } v ? AppResources.IdFromReference(v) : 0;

        static Dictionary<int, (int, int, bool)> Actions(XElement e) =>
            e.Elements().Where(a => a.Name.LocalName == "action").ToDictionary(
                a => Ref(a, "id"), a => (Ref(a, "destination"), Ref(a, "popUpTo"), Attr(a, "popUpToInclusive") is { } i && AppResources.Bool(i)));

        /// <summary>Reads a &lt;navigation&gt; element (nested ones too); gives the id of its start destination.</summary>
        int Read(XElement navigation)
        {
            foreach (var (id, action) in Actions(navigation)) GlobalActions[id] = action;
            foreach (var e in navigation.Elements()) {
                switch (e.Name.LocalName) {
                    case "fragment" or "dialog":
                        Destinations[Ref(e, "id")] = new(Ref(e, "id"), Attr(e, "name"), Attr(e, "label"), Actions(e));
                        break;
                    case "navigation":
                        var start = Read(e);
                        Destinations[Ref(e, "id")] = Destinations[start] with { Id = Ref(e, "id") };
                        break;
                }
            }
            return Ref(navigation, "startDestination");
        }
    }

    public class NavController : Java.Lang.Object
    {
        readonly NavHostFragment _host;
        readonly NavGraph _graph;
        readonly List<(NavDestination Destination, FragmentBase Fragment)> _backStack = [];

        internal NavController(NavHostFragment host, NavGraph graph) => (_host, _graph) = (host, graph);

        internal event Action<NavDestination>? DestinationChanged;
        internal NavDestination? CurrentDestination => _backStack.Count > 0 ? _backStack[^1].Destination : null;

        internal void NavigateToStart() => Open(_graph.Destinations[_graph.StartDestination]);

        /// <summary>The destination ids of the back stack, the current one last.</summary>
        internal int[] BackStack => [.. _backStack.Select(e => e.Destination.Id)];

        /// <summary>Rebuilds a saved back stack: the last destination is shown, the others wait under it.</summary>
        internal void Restore(int[] backStack)
        {
            // Each saved id is navigated to again, so every fragment is created fresh and only the
            // ids come back, whereas AndroidX also restores each entry's arguments and fragment
            // state.
            foreach (var id in backStack) Navigate(id);
        }

        /// <summary>Follows an action of the current destination or of the graph, or goes to a destination by id.</summary>
        public void Navigate(int resId)
        {
            var current = CurrentDestination;
            if (current != null && current.Actions.TryGetValue(resId, out var action) || _graph.GlobalActions.TryGetValue(resId, out action)) {
                if (action.PopUpTo != 0) {
                    while (_backStack.Count > 1 && _backStack[^1].Destination.Id != action.PopUpTo) Pop(false);
                    if (action.Inclusive && _backStack.Count > 1) Pop(false);
                }
                resId = action.Destination;
            }
            if (!_graph.Destinations.TryGetValue(resId, out var destination))
                throw new ArgumentException($"Navigation action/destination {AppResources.Lookup(resId)?.Name ?? resId.ToString()} cannot be found from the current destination {current?.Label ?? current?.ClassName}");
            if (_backStack.Count > 0) _host.ChildFragmentManager.Detach(_backStack[^1].Fragment);
            Open(destination);
        }

        void Open(NavDestination destination)
        {
            var type = JavaTypes.Find(destination.ClassName ?? "") ?? throw new InvalidOperationException($"Unable to instantiate fragment {destination.ClassName}: no such class.");
            var fragment = (FragmentBase)Activator.CreateInstance(type, true)!;
            _backStack.Add((destination, fragment));
            _host.ChildFragmentManager.Add(fragment, _host.Id);
            DestinationChanged?.Invoke(destination);
        }

        public bool NavigateUp() => PopBackStack();

        /// <summary>
        /// With one entry left, this returns false and pops nothing; AndroidX can also pop the
        /// start destination, leaving the back stack empty.
        /// </summary>
        public bool PopBackStack() => _backStack.Count > 1 && Pop(true);

        bool Pop(bool show)
        {
            var (_, fragment) = _backStack[^1];
            _backStack.RemoveAt(_backStack.Count - 1);
            _host.ChildFragmentManager.Remove(fragment);
            if (!show) return true;
            _host.ChildFragmentManager.Attach(_backStack[^1].Fragment);
            DestinationChanged?.Invoke(_backStack[^1].Destination);
            return true;
        }
    }

    public static class Navigation
    {
        static readonly ConditionalWeakTable<View, NavController> s_controllers = [];

        internal static void SetViewNavController(View view, NavController controller) => s_controllers.AddOrUpdate(view, controller);

        /// <summary>The controller of the nav host the view is in.</summary>
        public static NavController FindNavController(View view)
        {
            for (View? v = view; v != null; v = v.ParentView)
                if (s_controllers.TryGetValue(v, out var controller)) return controller;
            throw new InvalidOperationException($"View {view} does not have a NavController set");
        }
    }
}

namespace AndroidX.Navigation.Fragment
{
    /// <summary>Hosts the destinations of the graph its layout element names (app:navGraph).</summary>
    public class NavHostFragment : FragmentBase
    {
        string? _graph;
        NavController? _controller;

        public NavController NavController => _controller ?? throw new InvalidOperationException("NavController is not available before onCreate()");

        internal override void OnInflate(IAttributeSet attrs) => _graph = attrs.GetAttributeValue(null, "navGraph");

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _controller = new NavController(this, NavGraph.Load(_graph ?? throw new InvalidOperationException("NavHostFragment has no app:navGraph")));
            // The back stack is read from the activity's saved state under "nav:" plus the host
            // id, not from savedInstanceState, which is what AndroidX uses.
            if (Activity?.SavedState?.GetIntArray($"nav:{Id}") is { } backStack) _controller.Restore(backStack);
            else _controller.NavigateToStart();
        }

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            var view = new FragmentContainerView(inflater.Context) { Id = Id };
            Navigation.SetViewNavController(view, NavController);
            if (container != null) Navigation.SetViewNavController(container, NavController);
            return view;
        }
    }
}

namespace AndroidX.Navigation.UI
{
    public sealed class AppBarConfiguration : Java.Lang.Object
    {
        AppBarConfiguration(int[] topLevel) => TopLevelDestinations = [.. topLevel];

        internal HashSet<int> TopLevelDestinations { get; }

        public sealed class Builder(int[] topLevelDestinationIds) : Java.Lang.Object
        {
            public AppBarConfiguration Build() => new(topLevelDestinationIds);
        }
    }

    public static class NavigationUI
    {
        /// <summary>The action bar shows each destination's label, with an up arrow off the top-level destinations.</summary>
        public static void SetupActionBarWithNavController(AppCompatActivity activity, NavController navController, AppBarConfiguration configuration)
        {
            void Update(NavDestination d)
            {
                if (activity.SupportActionBar is not { } bar) return;
                if (d.Label != null) bar.Title = AppResources.Text(d.Label);
                bar.SetDisplayHomeAsUpEnabled(!configuration.TopLevelDestinations.Contains(d.Id));
            }
            navController.DestinationChanged += Update;
            if (navController.CurrentDestination is { } current) Update(current);
        }
    }
}
