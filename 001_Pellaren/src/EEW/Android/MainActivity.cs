/*
 * Main launcher activity that prepares crash reporting, JNI interop, localized resources and
 * shared settings, then starts and binds WorkerService and connects the toolbar to the navigation
 * controller. The binding callbacks keep `_service` current and pass every connect and disconnect
 * to `ServiceBinded` subscribers. Preference screens open their fragments through
 * `SettingsBase.FragmentMap` and the nav controller. `OnDestroy` undoes the preference listener
 * and the service binding that `OnCreate` registered.
 */
global using Android.Content;
global using Android.OS;
global using Android.Runtime;
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using global::Android;
using global::Android.Graphics;
using Pellaren.Common.Font;
using Pellaren.EEW.Android.Fragments;
using AndroidX.Navigation;
using AndroidX.Navigation.Fragment;
using AndroidX.Navigation.UI;
using AndroidX.Preference;
using Pellaren.Interop.Java;

namespace Pellaren.EEW.Android;

[Activity(Label = "@string/app_name", MainLauncher = true, LaunchMode = LaunchMode.SingleTop,
    Name = "world.pellaren.eew.MainActivity"
)]
public class MainActivity :
    AppCompatActivity, IServiceConnection,
    PreferenceFragmentCompat.IOnPreferenceStartFragmentCallback
{
    /// <summary>
    /// Static, so it outlives a recreated activity within the same process; the notices below
    /// appear at most once per process.
    /// </summary>
    private static bool _init = false;

    public Toolbar? Toolbar { get; private set; }

    NavController? _navCtrl;

    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // ApplicationContext is needed below for preferences, the service start and the bind.
        if (ApplicationContext == null) throw new InvalidOperationException("Application context not found");

        CrashReporter.Init();

        JavaVMManager.Register(Interop.Java.Xamarin.JniInvoke.Instance);

        Core.LocalizedResources.Init(new LocalizedResourceManager(Assets!));

        global::Android.Content.ISharedPreferences? prefs = PreferenceManager.GetDefaultSharedPreferences(ApplicationContext);
        // Settings are loaded from the current preferences before the listener is registered;
        // `OnDestroy` unregisters the same instance.
        SharedSettings.Instance.Init(prefs, this);
        prefs!.RegisterOnSharedPreferenceChangeListener(SharedSettings.Instance);

        using Intent intent = new(ApplicationContext, typeof(WorkerService));
        // StartForegroundService exists only from API 26; older versions use StartService.
        if (OperatingSystem.IsAndroidVersionAtLeast(26))
            ApplicationContext!.StartForegroundService(intent);
        else
            ApplicationContext!.StartService(intent);
        // AutoCreate creates the service if it is not already running; the connection result
        // arrives in `OnServiceConnected`.
        ApplicationContext.BindService(intent, this, Bind.AutoCreate);

        SetContentView(Resource.Layout.activity_main);
        Toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
        SetSupportActionBar(Toolbar);

        NavHostFragment navFrag = (NavHostFragment)SupportFragmentManager.FindFragmentById(Resource.Id.nav_host_fragment)!;
        _navCtrl = navFrag.NavController;
        using AppBarConfiguration.Builder builder = new([ Fragments.ListFragment.FragmentId ]);
        AppBarConfiguration appBarConfiguration = builder.Build();
        NavigationUI.SetupActionBarWithNavController(this, _navCtrl, appBarConfiguration);

        // The notices' text ships as the ESR resource; where it is absent they cannot appear.
        if (!_init && typeof(ResourcesEncrypted.ESR).Assembly.GetManifestResourceInfo("Pellaren.EEW.Android.ResourcesEncrypted.ESR.resources") != null)
        {
            // Set before the dialogs are shown, so a later OnCreate in this process skips them.
            _init = true;
            using (AndroidX.AppCompat.App.AlertDialog.Builder builder2 = new(this))
            {
                // The same builder is reused; each Show creates its own dialog, so both notices
                // appear, the second one shown last.
                builder2.SetTitle(global::Android.Resource.String.DialogAlertTitle)
                .SetMessage(ResourcesEncrypted.ESRA.G("A"))
                .SetPositiveButton(global::Android.Resource.String.Ok, delegate { })
                .Show();
                builder2.SetTitle(global::Android.Resource.String.DialogAlertTitle)
                .SetMessage(ResourcesEncrypted.ESRA.G("B"))
                .SetPositiveButton(global::Android.Resource.String.Ok, delegate { })
                .Show();
            }
        }

        // Runs on every OnCreate; the method returns early when no request is needed.
        RequestNotificationPermission();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        PreferenceManager.GetDefaultSharedPreferences(ApplicationContext)!
            .UnregisterOnSharedPreferenceChangeListener(SharedSettings.Instance);

        ApplicationContext!.UnbindService(this);
    }

    WorkerService? _service;

    /// <summary>
    /// Backing delegate for ServiceBinded; it receives null when the service disconnects.
    /// </summary>
    event Action<WorkerService?>? m_serviceBinded;
    internal event Action<WorkerService?> ServiceBinded
    {
        // A handler added after the service is bound is called at once with it, so late
        // subscribers still get the current service.
        add
        {
            // Read once so the null check and the call see the same value.
            var service = _service;
            if (service != null) value?.Invoke(service);
            m_serviceBinded += value;
        }
        remove { m_serviceBinded -= value; }
    }

    public void OnServiceConnected(ComponentName? name, IBinder? service)
    {
        ArgumentNullException.ThrowIfNull(service);
        // The binder must be the WorkerBinder that WorkerService returns; any other binder type
        // throws on this cast.
        var s = ((WorkerService.WorkerBinder)service).Service;
        _service = s;
        m_serviceBinded?.Invoke(s);
    }

    public void OnServiceDisconnected(ComponentName? name)
    {
        _service = null;
        m_serviceBinded?.Invoke(null);
    }

    void RequestNotificationPermission()
    {
        // The notification permission needs a runtime request only from API 33, and is skipped
        // when already granted.
        if (!OperatingSystem.IsAndroidVersionAtLeast(33)) return;
        if (AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this, Manifest.Permission.PostNotifications) ==
            Permission.Granted)
            return;
        RequestPermissions([Manifest.Permission.PostNotifications], 0);
    }

    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
    {
        // Runtime permission results exist only from API 23.
        if (!OperatingSystem.IsAndroidVersionAtLeast(23)) return;
        base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
    }

    public override bool OnSupportNavigateUp()
    {
        // NavigateUp returns false at the start destination, so the base handling runs there.
        return _navCtrl!.NavigateUp() || base.OnSupportNavigateUp();
    }

    public bool OnPreferenceStartFragment(PreferenceFragmentCompat? caller, Preference? pref)
    {
        ArgumentNullException.ThrowIfNull(pref);
        // The preference's fragment name must be a key in the map; for an unknown one false lets
        // the default handling run.
        if (!SettingsBase.FragmentMap.TryGetValue(pref.Fragment!, out int resId)) return false;
        _navCtrl!.Navigate(resId);
        return true;
    }
}
