// Stand-in for AndroidX.Fragment.App as used by the app: fragments with their lifecycle (OnCreate,
// OnCreateView, OnViewCreated, OnStart, OnResume and back down to OnDestroyView, OnDestroy), fragment
// managers that follow their activity's or parent fragment's state, and the activity that holds them
// (with its menu providers).
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;

namespace AndroidX.Fragment.App
{
    internal enum FragmentState { Initial, Created, ViewCreated, Started, Resumed }

    public class FragmentActivity : Activity
    {
        FragmentManager? _fragments;
        readonly List<IMenuProvider> _menuProviders = [];
        bool _menuInvalid;

        public FragmentManager SupportFragmentManager => _fragments ??= new(this, null);

        /// <summary>The options menu, as built by the menu providers.</summary>
        internal Android.Views.Menu OptionsMenu { get; } = new();
        internal event Action? MenuRebuilt;

        public void AddMenuProvider(IMenuProvider provider)
        {
            lock (_menuProviders) if (!_menuProviders.Contains(provider)) _menuProviders.Add(provider);
            InvalidateMenu();
        }

        public void RemoveMenuProvider(IMenuProvider provider)
        {
            lock (_menuProviders) _menuProviders.Remove(provider);
            InvalidateMenu();
        }

        /// <summary>Rebuilds the menu on the main thread: each provider creates its items, then prepares them.</summary>
        public void InvalidateMenu()
        {
            if (_menuInvalid) return;
            _menuInvalid = true;
            Looper.MainLooper.PostOrRun(() => {
                _menuInvalid = false;
                IMenuProvider[] providers;
                lock (_menuProviders) providers = [.. _menuProviders];
                OptionsMenu.Clear();
                foreach (var p in providers) p.OnCreateMenu(OptionsMenu, MenuInflater);
                foreach (var p in providers) p.OnPrepareMenu(OptionsMenu);
                MenuRebuilt?.Invoke();
            });
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            IMenuProvider[] providers;
            lock (_menuProviders) providers = [.. _menuProviders];
            return providers.Any(p => p.OnMenuItemSelected(item)) || base.OnOptionsItemSelected(item);
        }

        /// <summary>Back first pops the navigation of a nav host fragment, then finishes the activity.</summary>
        public override void OnBackPressed()
        {
            if (SupportFragmentManager.Fragments.OfType<AndroidX.Navigation.Fragment.NavHostFragment>().Any(h => h.NavController.PopBackStack())) return;
            base.OnBackPressed();
        }

        /// <summary>Keeps each nav host's back stack, as the fragments' saved state does.</summary>
        internal override void SaveState(Bundle state)
        {
            foreach (var host in SupportFragmentManager.Fragments.OfType<AndroidX.Navigation.Fragment.NavHostFragment>())
                state.PutIntArray($"nav:{host.Id}", host.NavController.BackStack);
        }

        protected override void OnCreate(Bundle? savedInstanceState) { base.OnCreate(savedInstanceState); SupportFragmentManager.DispatchState(FragmentState.Created); }
        protected override void OnStart() { base.OnStart(); SupportFragmentManager.DispatchState(FragmentState.Started); }
        protected override void OnResume() { base.OnResume(); SupportFragmentManager.DispatchState(FragmentState.Resumed); }
        protected override void OnPause() { SupportFragmentManager.DispatchState(FragmentState.Started); base.OnPause(); }
        protected override void OnStop() { SupportFragmentManager.DispatchState(FragmentState.Created); base.OnStop(); }
        protected override void OnDestroy() { SupportFragmentManager.DispatchState(FragmentState.Initial); base.OnDestroy(); }
    }

    /// <summary>The container a layout names a fragment in (also the view a &lt;fragment&gt; tag becomes).</summary>
    public sealed class FragmentContainerView : FrameLayout
    {
        public FragmentContainerView(Context context) : base(context) { }
        public FragmentContainerView(Context context, IAttributeSet? attrs) : base(context, attrs) { }
    }

    public class Fragment : Java.Lang.Object
    {
        FragmentManager? _childFragments;

        internal FragmentState State { get; private set; }
        internal FragmentManager? Manager { get; set; }
        internal bool Detached { get; set; }

        public FragmentActivity? Activity => Manager?.Activity;
        public Context? Context => Activity;
        public Resources Resources => Activity?.Resources ?? throw new InvalidOperationException($"Fragment {GetType().Name} not attached to a context.");
        public View? View { get; private set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity ?? throw new InvalidOperationException($"Fragment {GetType().Name} not attached to a context."));
        public FragmentManager ParentFragmentManager => Manager ?? throw new InvalidOperationException($"Fragment {GetType().Name} not associated with a fragment manager.");
        public FragmentManager ChildFragmentManager => _childFragments ??= new(Activity ?? throw new InvalidOperationException($"Fragment {GetType().Name} has not been attached yet."), this);
        public Bundle? Arguments { get; set; }
        public Fragment? TargetFragment { get; private set; }
        public int Id { get; internal set; }

        public void SetTargetFragment(Fragment? fragment, int requestCode) => TargetFragment = fragment;

        /// <summary>Called with the attributes of the layout element that created this fragment.</summary>
        internal virtual void OnInflate(IAttributeSet attrs) { }

        public virtual void OnCreate(Bundle? savedInstanceState) { }
        public virtual View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle? savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }

        /// <summary>Steps through the lifecycle to the target state; child fragments follow on the way up and go first on the way down.</summary>
        internal void MoveTo(FragmentState target)
        {
            while (State < target) {
                switch (State) {
                    case FragmentState.Initial: OnCreate(null); break;
                    case FragmentState.Created: CreateView(); break;
                    case FragmentState.ViewCreated: OnStart(); break;
                    case FragmentState.Started: OnResume(); break;
                }
                State++;
                _childFragments?.DispatchState(State);
            }
            while (State > target) {
                _childFragments?.DispatchState(State - 1);
                switch (State) {
                    case FragmentState.Resumed: OnPause(); break;
                    case FragmentState.Started: OnStop(); break;
                    case FragmentState.ViewCreated: DestroyView(); break;
                    case FragmentState.Created: OnDestroy(); break;
                }
                State--;
            }
        }

        void CreateView()
        {
            var container = Manager!.FindContainer(Id);
            View = OnCreateView(LayoutInflater, container, null);
            if (View is null) return;
            container?.AddView(View);
            OnViewCreated(View, null);
        }

        void DestroyView()
        {
            OnDestroyView();
            View?.ParentView?.RemoveView(View);
            View = null;
        }
    }

    public class DialogFragment : Fragment
    {
        public void Show(FragmentManager manager, string? tag) => manager.Add(this, 0);

        /// <summary>Shows the dialog once the fragment has started.</summary>
        internal virtual void ShowDialog() { }

        public override void OnStart()
        {
            base.OnStart();
            ShowDialog();
        }

        /// <summary>Called when the dialog goes away; the fragment goes with it.</summary>
        internal void OnDialogDismissed() => Looper.MainLooper.PostOrRun(() => Manager?.Remove(this));
    }

    /// <summary>The fragments of an activity (or of a parent fragment); they follow its lifecycle state.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> _fragments = [];
        readonly Fragment? _parent;

        internal FragmentManager(FragmentActivity activity, Fragment? parent) => (Activity, _parent) = (activity, parent);

        internal FragmentActivity Activity { get; }
        internal FragmentState State { get; private set; }
        internal Fragment[] Fragments { get { lock (_fragments) return [.. _fragments]; } }

        public Fragment? FindFragmentById(int id) => Fragments.LastOrDefault(f => f.Id == id);

        internal void Add(Fragment fragment, int containerId)
        {
            fragment.Manager = this;
            fragment.Id = containerId;
            lock (_fragments) _fragments.Add(fragment);
            fragment.MoveTo(State);
        }

        internal void AddFromLayout(string className, int containerId, IAttributeSet attrs)
        {
            var type = JavaTypes.Find(className) ?? throw new InvalidOperationException($"Unable to instantiate fragment {className}: no such class.");
            var fragment = (Fragment)Activator.CreateInstance(type, true)!;
            fragment.OnInflate(attrs);
            Add(fragment, containerId);
        }

        internal void Remove(Fragment fragment)
        {
            fragment.MoveTo(FragmentState.Initial);
            lock (_fragments) _fragments.Remove(fragment);
        }

        /// <summary>Takes the fragment's view away but keeps the fragment (a fragment on the back stack).</summary>
        internal void Detach(Fragment fragment)
        {
            fragment.Detached = true;
            fragment.MoveTo((FragmentState)Math.Min((int)State, (int)FragmentState.Created));
        }

        internal void Attach(Fragment fragment)
        {
            fragment.Detached = false;
            fragment.MoveTo(State);
        }

        internal void DispatchState(FragmentState state)
        {
            State = state;
            var fragments = Fragments.Where(f => !f.Detached);
            foreach (var f in state >= FragmentState.ViewCreated ? fragments : fragments.Reverse())
                f.MoveTo(state);
            if (state == FragmentState.Initial)
                foreach (var f in Fragments) f.MoveTo(state);
        }

        /// <summary>The view a fragment's view goes in: in the parent fragment's view, else in the activity's.</summary>
        internal ViewGroup? FindContainer(int id) =>
            id == 0 ? null : (_parent != null ? _parent.View?.FindViewById(id) : Activity.FindViewById(id)) as ViewGroup;
    }
}
