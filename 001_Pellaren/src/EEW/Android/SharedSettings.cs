/*
 * Holds the app's process-wide settings as one lazily created instance. It copies
 * SharedPreferences values into typed properties that the map, report and TTS generators read
 * through the context interfaces. Init must run first: it captures the activity and its resources,
 * reads the color multiplier, migrates stored keys when the stored last version differs from the
 * assembly version, sets the device id and user agent once, then loads every setting. After that,
 * as a registered preference listener, each change reloads only the setting for the changed key,
 * replacing color schemes and the location namer's parts or adjusting display metrics in place.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Text;
using Android.Media;
using Android.Provider;
using Android.Util;
using Android.Widget;
using AndroidX.Preference;
using Pellaren.Audio;
using Pellaren.EEW;
using Pellaren.EEW.Colors;
using Pellaren.EEW.Core;
using Pellaren.EEW.Core.Colors;
using Pellaren.EEW.Report;
using Pellaren.EEW.TTS;
using Java.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using TimeZoneInfo = System.TimeZoneInfo;

namespace Pellaren.EEW.Android {
	internal sealed class SharedSettings : Java.Lang.Object, ISharedPreferencesOnSharedPreferenceChangeListener, Report.IRVMGeneratorContext, TTS.ITTSMessageGeneratorContext, Pellaren.EEW.Map.IMapGeneratorContext {
		private static SharedSettings? s_instance;
		public static SharedSettings Instance => s_instance ??= new();

		private string? m_id;
		public string? Id {
			get => m_id;
			set {
				// Maps one hex digit to its value by character code: '7' (55) gives 55-48=7, 'B'
				// (66) gives 66-55=11, 'b' (98) gives 98-87=11; other characters are not rejected
				// and yield meaningless values.
				static int GetHexVal(char hex) {
					int val = hex;
					return val - (val < 58 ? 48 : val < 97 ? 55 : 87);
				}
				m_id = value;
				// Packs the first 16 characters into 8 bytes, high nibble first, so "0a1b..."
				// gives IdBytes[0]=0x0A and IdBytes[1]=0x1B; a null value or one shorter than 16
				// characters throws, and characters past the 16th are ignored.
				for (int i = 0; i < 8; i++) {
					IdBytes[i] = (byte)((GetHexVal(m_id![i << 1]) << 4) + GetHexVal(m_id[(i << 1) | 1]));
				}
			}
		}
		/// <summary>
		/// Fixed 8-byte buffer that the Id setter rewrites in place, so anyone holding this array
		/// sees the new id.
		/// </summary>
		public byte[] IdBytes { get; } = new byte[8];

		public string? NewVersionName { get; set; }

		public TimeZoneInfo? OverrideTimeZone { get; private set; }

		public bool DoDisplayTimeZone { get; private set; }

		public bool OverrideFonts { get; private set; }

		public bool SwitchBackToHistory { get; private set; }

		/// <summary>
		/// The locale always follows the culture name, but the typeface is swapped only when font
		/// override is on; otherwise the view keeps its current typeface.
		/// </summary>
		public void SetLocale(TextView textView, CultureInfo culture) {
			textView.TextLocale = Locale.ForLanguageTag(culture.Name);
			if (OverrideFonts) textView.Typeface = SharedFonts.Get(culture);
		}

		private bool _useSilentMode;
		private TimeOnly _silentModeBeginTime;
		private TimeOnly _silentModeEndTime;
		/// <summary>
		/// Begin is inclusive and end exclusive; when begin is after end the window wraps past
		/// midnight, so 22:00 to 06:00 is silent at 23:30 and 05:59 but not at 06:00. Equal times
		/// give an empty window, so the default 00:00 to 00:00 is never silent.
		/// </summary>
		public bool IsSilentPeriod() {
			if (!_useSilentMode) return false;
			TimeOnly now = TimeOnly.FromDateTime(DateTime.Now);
			if (_silentModeBeginTime <= _silentModeEndTime)
				return now >= _silentModeBeginTime && now < _silentModeEndTime;
			else
				return now >= _silentModeBeginTime || now < _silentModeEndTime;
		}

		public TimeSpan NowcastWarningDelayTolerance { get; private set; }

		public AudioUsage SoundStream { get; private set; }

		public AudioUsageKind TTSStream { get; private set; }

		public string AndroidUserAgent = "";

		public bool HighDefinitionTiles { get; private set; }
		public bool UseCompatibilityMapView { get; private set; }
		public bool PanToOngoingEvent { get; private set; }
		public bool HillshadeLayer { get; private set; }
		public int HillshadeLayerOpacity { get; private set; }
		public Map.PoiStyle PoiStyleShindoPerStation { get; private set; }
		public Map.PoiStyle PoiStyleShindoPerArea { get; private set; }
		public bool UseContinuousColor { get; private set; }
		public string? MapTileSource { get; private set; }

		public ISeverityScheme SeverityScheme { get; private set; } = DefaultSeverityScheme.Instance;
		public ISeverityColorMapping SeverityColorMapping { get; private set; } = DefaultSeverityColorMapping.Instance;
		public IColorScheme ColorScheme { get; private set; } = new SeverityBasedColorScheme(DefaultSeverityScheme.Instance, DefaultSeverityColorMapping.Instance);
		public ISubColorScheme BorderColorScheme { get; private set; } = new WrappedColorScheme(new SeverityBasedColorScheme(DefaultSeverityScheme.Instance, DefaultSeverityColorMapping.SecondaryInstance));
		public ISubColorScheme TextColorScheme { get; private set; } = new DefaultTextColorScheme(Color.White, Color.Black, 0.5f);

		private float _colorMultiplier;

		/// <summary>
		/// Both specificities start at Region and are never changed, so the two NameLocation
		/// overloads differ only in which field seeds the request.
		/// </summary>
		private readonly int _infoLocationSpecificity = (int)LocationSpecificity.Region;
		private readonly int _ttsLocationSpecificity = (int)LocationSpecificity.Region;

		private readonly LocationNamer _locationNamer = new();

		/// <summary>
		/// Seeds the requested specificity for info text; the namer takes it by ref, and whatever
		/// value it leaves there is returned to the caller along with the name.
		/// </summary>
		public bool NameLocation(double lat, double lon, CultureInfo localCulture, ref CultureInfo targetCulture, out string name, out int specificity) {
			specificity = _infoLocationSpecificity;
			return _locationNamer.Name(lat, lon, localCulture, ref targetCulture, out name, ref specificity);
		}

		/// <summary>
		/// TTS overload: the same lookup, seeded with the TTS specificity, with the resulting
		/// specificity discarded.
		/// </summary>
		public bool NameLocation(double lat, double lon, CultureInfo localCulture, ref CultureInfo targetCulture, out string name) {
			int specificity = _ttsLocationSpecificity;
			return _locationNamer.Name(lat, lon, localCulture, ref targetCulture, out name, ref specificity);
		}

		private bool _init;
		private MainActivity? _activity;
		private Resources? _resources;
		/// <summary>
		/// Can run more than once; the device id and user agent are set only on the first call,
		/// while migration and a full reload happen on every call.
		/// </summary>
		public void Init(ISharedPreferences pref, MainActivity activity) {
			_activity = activity;
			_resources = activity.Resources;
			using var typedVal = new TypedValue();
			// Resolves the emphasis dimension as a float and keeps it as the multiplier that
			// Reload passes to the severity color mappings, so this must come before Reload.
			_resources.GetValue(Resource.Dimension.emphasis_medium, typedVal, true);
			_colorMultiplier = typedVal.Float;
			// A missing stored version is treated as 0.3.3, so a fresh install takes the oldest
			// migration path.
			var lastVersion = new Version(pref.GetString("_last_version", "0.3.3")!);
			var version = typeof(SharedSettings).Assembly.GetName().Version!;
			if (version != lastVersion) {
				// Installs from before 0.4.0 only get the compatibility-view default; the later
				// per-version migrations are skipped for them.
				bool lastVersionLow = lastVersion < new Version(0, 4, 0);
				using var edit = pref.Edit()!;
				if (lastVersionLow) {
					edit.PutBoolean("map_compatibility_view", !OperatingSystem.IsAndroidVersionAtLeast(28));
				}
				else {
					if (lastVersion < new Version(0, 5, 1))
						edit.PutBoolean("info_language_use_source", true);
					if (lastVersion < new Version(0, 6, 0)) {
						// Collects the per-source boolean keys named in the resource array that
						// have the expected prefix and are currently true into one string set; the
						// old boolean keys are left in place.
						edit.PutStringSet("event_sources_jma_reports", [.._activity!.Resources!.GetStringArray(Resource.Array.values_main_event_sources_jma_entries)!
								.Where(p => p.StartsWith("event_sources_jma_", StringComparison.Ordinal) && pref.GetBoolean(p, false))]);
						edit.PutStringSet("event_sources_wolfx_sources", [.._activity!.Resources!.GetStringArray(Resource.Array.values_main_event_sources_wolfx_entries)!
								.Where(p => p.StartsWith("event_sources_wolfx_", StringComparison.Ordinal) && pref.GetBoolean(p, false))]);
					}
					if (lastVersion >= new Version(0, 6, 0) && lastVersion < new Version(0, 6, 4)) {
						var sources = new List<string>(_activity!.Resources!.GetStringArray(Resource.Array.values_main_event_sources_fan_studio_entries)!
							.Where(p => p.StartsWith("event_sources_fan_studio_", StringComparison.Ordinal) && pref.GetBoolean(p, false)));
						// The enabled flag is set only when at least one source was on, but the
						// set is written even when empty.
						if (sources.Count > 0) edit.PutBoolean("event_sources_fan_studio_enabled", true);
						edit.PutStringSet("event_sources_fan_studio_sources", sources);
					}
				}
				// Stores three components so the next start compares against this version.
				edit.PutString("_last_version", version.ToString(3));
				edit.Apply();
			}
			if (!_init) {
				Id = Settings.Secure.GetString(activity.ContentResolver, Settings.Secure.AndroidId);
				AndroidUserAgent = string.Format(CultureInfo.InvariantCulture,
					"{0} CysTerraAndroid/{4} (Linux; Android {1}; {2} Build/{3})",
					Pellaren.EEW.SharedSettings.UserAgent,
					global::Android.OS.Build.VERSION.Release ?? "12.0.99",
					global::Android.OS.Build.Model,
					global::Android.OS.Build.Id,
					version.ToString(3));
			}
			// Full reload with no key; _init is set only afterwards, so the first Reload still
			// chooses the severity scheme.
			Reload(pref);
			_init = true;
		}

		public void OnSharedPreferenceChanged(ISharedPreferences? sharedPreferences, string? key) {
			// Passes the changed key so only that setting is re-read; a null key reloads
			// everything.
			Reload(sharedPreferences!, key);
		}

		/// <summary>
		/// Each block runs when modified is null or equals its key, so null reloads all settings
		/// and any other key touches at most one block; unlisted keys change nothing.
		/// </summary>
		private void Reload(ISharedPreferences pref, string? modified = null) {
			if (modified == null || modified == "info_time_enable_time_zone_override") {
				OverrideTimeZone = pref.GetBoolean("info_time_enable_time_zone_override", true) ? TimeZoneInfo.Local : null;
			}
			if (modified == null || modified == "info_time_display_time_zone") {
				DoDisplayTimeZone = pref.GetBoolean("info_time_display_time_zone", false);
			}
			if (modified == null || modified == "info_override_fonts") {
				OverrideFonts = pref.GetBoolean("info_override_fonts", true);
			}
			if (modified == null || modified == "info_font_size") {
				var metrics = _resources!.DisplayMetrics!;
				// Scales text by 1.1 per font-size step on top of the system font scale: step 2
				// gives 1.21 times, and step -1 gives about 0.91 times.
				metrics.ScaledDensity = _resources.Configuration!.FontScale * metrics.Density * MathF.Pow(1.1f, pref.GetInt("info_font_size", 0));
				_resources.DisplayMetrics!.SetTo(metrics);
				// Recreates the activity only for a live change, so views are rebuilt with the new
				// scaled density; a full reload does not recreate it.
				if (modified != null) _activity!.Recreate();
			}
			if (modified == null || modified == "info_switch_back_to_history") {
				SwitchBackToHistory = pref.GetBoolean("info_switch_back_to_history", true);
			}
			if (modified == null || modified == "voice_silent_mode") {
				_useSilentMode = pref.GetBoolean("voice_silent_mode", false);
			}
			if (modified == null || modified == "voice_silent_mode_begin_time") {
				// Stored values must be exact 24-hour HH:mm strings; anything else makes
				// ParseExact throw.
				_silentModeBeginTime = TimeOnly.ParseExact(pref.GetString("voice_silent_mode_begin_time", "00:00")!, "HH:mm", CultureInfo.InvariantCulture);
			}
			if (modified == null || modified == "voice_silent_mode_end_time") {
				_silentModeEndTime = TimeOnly.ParseExact(pref.GetString("voice_silent_mode_end_time", "00:00")!, "HH:mm", CultureInfo.InvariantCulture);
			}
			if (modified == null || modified == "voice_filter_incorrect_time") {
				// When the filter is off, the tolerance becomes TimeSpan.MaxValue, so no delay
				// exceeds it.
				NowcastWarningDelayTolerance = pref.GetBoolean("voice_filter_incorrect_time", true) ? TimeSpan.FromMinutes(60) : TimeSpan.MaxValue;
			}
			// Unknown or missing values fall back to the notification-event usage, as they do for
			// the TTS stream below.
			if (modified == null || modified == "voice_stream_sound") {
				SoundStream = pref.GetString("voice_stream_sound", "notification_event") switch {
					"notification" => AudioUsage.Notification,
					"media" => AudioUsage.Media,
					_ => AudioUsage.NotificationEvent
				};
			}
			if (modified == null || modified == "voice_stream_voice") {
				TTSStream = pref.GetString("voice_stream_voice", "notification_event") switch {
					"notification" => AudioUsageKind.Notification,
					"media" => AudioUsageKind.Media,
					_ => AudioUsageKind.NotificationEvent
				};
			}
			if (modified == null || modified == "map_high_definition_tiles") {
				HighDefinitionTiles = pref.GetBoolean("map_high_definition_tiles", false);
			}
			if (modified == null || modified == "map_compatibility_view") {
				UseCompatibilityMapView = pref.GetBoolean("map_compatibility_view", !OperatingSystem.IsAndroidVersionAtLeast(28));
			}
			if (modified == null || modified == "map_pan_to_ongoing_event") {
				PanToOngoingEvent = pref.GetBoolean("map_pan_to_ongoing_event", true);
			}
			if (modified == null || modified == "map_hillshade_layer") {
				HillshadeLayer = pref.GetBoolean("map_hillshade_layer", true);
			}
			if (modified == null || modified == "map_hillshade_layer_opacity") {
				HillshadeLayerOpacity = pref.GetInt("map_hillshade_layer_opacity", 255);
			}
			if (modified == null || modified == "map_tile_source") {
				MapTileSource = pref.GetString("map_tile_source", "arcgis");
			}
			if (modified == null || modified == "map_poi_shindo_area") {
				// Square is always added: "dot" yields Square alone, and any unrecognized value,
				// including the default, yields Icon, Polygon and Square.
				PoiStyleShindoPerArea = (pref.GetString("map_poi_shindo_area", "polygon_icon") switch {
					"dot" => Map.PoiStyle.None,
					"icon" => Map.PoiStyle.Icon,
					"polygon" => Map.PoiStyle.Polygon,
					_ => Map.PoiStyle.Icon | Map.PoiStyle.Polygon
				}) | Map.PoiStyle.Square;
			}
			if (modified == null || modified == "map_poi_shindo_station") {
				// Any value other than "dot" selects the icon style.
				PoiStyleShindoPerStation = pref.GetString("map_poi_shindo_station", "dot") == "dot" ? Map.PoiStyle.None : Map.PoiStyle.Icon;
			}
			if (modified == null || modified == "map_poi_continuous_color") {
				UseContinuousColor = pref.GetBoolean("map_poi_continuous_color", false);
			}
			if (modified == null || modified == "info_color_scheme") {
				string colorScheme = pref.GetString("info_color_scheme", "default")!;
				// The severity scheme is chosen only before the first Init completes; later
				// changes of this key rebuild the mappings and schemes around the severity scheme
				// already in place.
				if (!_init) {
					SeverityScheme = colorScheme == "legacy"
							? new LegacySeverityScheme()
							: Core.Colors.DefaultSeverityScheme.Instance;
				}
				// This mapping uses the theme multiplier, while the fill and border schemes below
				// use fixed multipliers of 1 and 0.75 for the same variants.
				SeverityColorMapping = colorScheme switch {
					"srev" => new SREVSeverityColorMapping(_colorMultiplier),
					"dichromatic-yb" => new DichromaticSeverityColorMapping(.62f, .2f, 90, _colorMultiplier),
					"dichromatic-rc" => new DichromaticSeverityColorMapping(.62f, .25f, 30, _colorMultiplier),
					"dichromatic-pg" => new DichromaticSeverityColorMapping(.62f, .3f, -30, _colorMultiplier),
					"monochromatic" => new MonochromaticSeverityColorMapping(_colorMultiplier),
					_ => new DefaultSeverityColorMapping(_colorMultiplier)
				};
				ColorScheme = colorScheme switch {
					"srev" => new SREVColorScheme(),
					"dichromatic-yb" => new SeverityBasedColorScheme(SeverityScheme, new DichromaticSeverityColorMapping(.62f, .2f, 90, 1)),
					"dichromatic-rc" => new SeverityBasedColorScheme(SeverityScheme, new DichromaticSeverityColorMapping(.62f, .25f, 30, 1)),
					"dichromatic-pg" => new SeverityBasedColorScheme(SeverityScheme, new DichromaticSeverityColorMapping(.62f, .3f, -30, 1)),
					"monochromatic" => new SeverityBasedColorScheme(SeverityScheme, new MonochromaticSeverityColorMapping(1)),
					_ => new SeverityBasedColorScheme(SeverityScheme, DefaultSeverityColorMapping.Instance)
				};
				BorderColorScheme = colorScheme switch {
					"srev" => new WrappedColorScheme(new SREVBorderColorScheme()),
					"dichromatic-yb" => new WrappedColorScheme(new SeverityBasedColorScheme(SeverityScheme, new DichromaticSeverityColorMapping(.62f, .2f, 90, .75f))),
					"dichromatic-rc" => new WrappedColorScheme(new SeverityBasedColorScheme(SeverityScheme, new DichromaticSeverityColorMapping(.62f, .25f, 30, .75f))),
					"dichromatic-pg" => new WrappedColorScheme(new SeverityBasedColorScheme(SeverityScheme, new DichromaticSeverityColorMapping(.62f, .3f, -30, .75f))),
					"monochromatic" => new WrappedColorScheme(new SeverityBasedColorScheme(SeverityScheme, new MonochromaticSeverityColorMapping(.75f))),
					_ => new WrappedColorScheme(new SeverityBasedColorScheme(SeverityScheme, DefaultSeverityColorMapping.SecondaryInstance))
				};
				TextColorScheme = colorScheme == "srev"
					? new DefaultTextColorScheme(Color.White, Color.FromArgb(28, 28, 28), .555f)
					: new DefaultTextColorScheme(Color.White, Color.Black, .5f);
			}
			if (modified == null || modified == "voice_language_noncoordinated_region_conversion") {
				// Only "fe_regions_long" selects the long namer; every other value gets the short
				// one.
				_locationNamer.Namer = pref.GetString("voice_language_noncoordinated_region_conversion", "fe_regions_short") == "fe_regions_long"
					? new FERegion.FERegionLongNamer()
					: new FERegion.FERegionShortNamer();
			}
			if (modified == null || modified == "voice_language_coordinated_language_pairs") {
				_locationNamer.SetCoordinatedCultures(pref.GetStringSet("voice_language_coordinated_language_pairs", _activity!.Resources!.GetStringArray(Resource.Array.values_main_voice_language_coordinated_language_pairs_default)!)!
					.Select(i => {
						// Each entry is split on commas and its first two parts form the pair; an
						// entry without a comma throws, and any extra parts are ignored.
						var t = i.Split(',');
						return (t[0], t[1]);
					}));
			}
		}
	}
}
