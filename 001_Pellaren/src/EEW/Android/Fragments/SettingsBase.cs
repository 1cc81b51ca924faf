/*
 * Defines the settings screens. Each subclass only names the XML preference resource that the
 * shared base inflates in OnCreatePreferences. The base also paints a background and sends time
 * preferences to a custom dialog. The Register attribute gives each subclass a fixed Java class
 * name, and FragmentMap maps those names to navigation destination ids.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.Preference;
using Java.Lang;
using System.Collections.Generic;
using System.Reflection;

namespace Pellaren.EEW.Android.Fragments
{
	internal abstract class SettingsBase : PreferenceFragmentCompat
	{
		protected abstract int SettingsResource { get; }

		/// <summary>
		/// Built on the first read of FragmentMap and reused afterwards. Settings itself is not
		/// listed, so it has no entry.
		/// </summary>
		static Dictionary<string, int>? _fragmentMap;
		public static IReadOnlyDictionary<string, int> FragmentMap
		{
			get {
				// Types without a Register attribute are skipped. Dictionary.Add throws if two
				// registered names repeat.
				void AddFragment(System.Type type, int id)
				{
					var attr = type.GetCustomAttribute<RegisterAttribute>();
					if (attr == null) return;
					_fragmentMap!.Add(attr.Name, id);
				}
				if (_fragmentMap == null) {
					_fragmentMap = [];
					AddFragment(typeof(SettingsInfo), Resource.Id.nav_settingsFragment_info);
					AddFragment(typeof(SettingsMap), Resource.Id.nav_settingsFragment_map);
					AddFragment(typeof(SettingsEventSources), Resource.Id.nav_settingsFragment_eventSources);
					AddFragment(typeof(SettingsVoice), Resource.Id.nav_settingsFragment_voice);
				}
				return _fragmentMap;
			}
		}

		public override void OnCreatePreferences(Bundle? savedInstanceState, string? rootKey)
		{
			SetPreferencesFromResource(SettingsResource, rootKey);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
		{
			var view = base.OnCreateView(inflater, container, savedInstanceState)!;
			// Applied after the base builds its view, so it replaces whatever background the
			// preference layout had.
			view.SetBackgroundResource(Resource.Drawable.rbg);
			return view;
		}

		public override void OnDisplayPreferenceDialog(Preference preference)
		{
			DialogFragment? dialogFragment = null;
			if (preference is TimePreference) {
				dialogFragment = TimePreferenceDialogFragment.Create(preference.Key!);
			}

			// A null dialogFragment means the preference is not a TimePreference, so the stock
			// dialog handling takes over.
			if (dialogFragment != null) {
				// The dialog fragment looks up its preference through its target fragment and the
				// key in its arguments, so the target must be set before Show.
				dialogFragment.SetTargetFragment(this, 0);
				dialogFragment.Show(ParentFragmentManager, "TimePreferenceDialogFragment");
			}
			else base.OnDisplayPreferenceDialog(preference);
		}
	}

	[Register("world.pellaren.eew.fragments.Settings")]
	internal sealed class Settings : SettingsBase
	{
		protected override int SettingsResource => Resource.Xml.settings;
	}

	[Register("world.pellaren.eew.fragments.SettingsInfo")]
	internal sealed class SettingsInfo : SettingsBase
	{
		protected override int SettingsResource => Resource.Xml.settings_info;
	}

	[Register("world.pellaren.eew.fragments.SettingsMap")]
	internal sealed class SettingsMap : SettingsBase
	{
		protected override int SettingsResource => Resource.Xml.settings_map;
	}

	[Register("world.pellaren.eew.fragments.SettingsEventSources")]
	internal sealed class SettingsEventSources : SettingsBase
	{
		protected override int SettingsResource => Resource.Xml.settings_event_sources;
	}

	[Register("world.pellaren.eew.fragments.SettingsVoice")]
	internal sealed class SettingsVoice : SettingsBase
	{
		protected override int SettingsResource => Resource.Xml.settings_voice;
	}
}
