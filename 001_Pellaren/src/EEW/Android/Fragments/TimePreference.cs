/*
 * Implements a time-of-day preference stored as an "HH:mm" string, together with the dialog that
 * edits it in a 24-hour TimePicker. The hour and minute live in fields, and every public setter
 * writes the formatted string through PersistString and notifies listeners. The initial value is
 * parsed from the persisted string or from the default. SettingsBase opens
 * TimePreferenceDialogFragment for it, which loads the picker when it binds and writes back only
 * on a positive close.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Preference;
using Java.Lang;
using System;
using System.Globalization;
using ICharSequence = Java.Lang.ICharSequence;

namespace Pellaren.EEW.Android.Fragments
{
	[Register("world.pellaren.eew.fragments.TimePreference")]
	internal sealed class TimePreference : DialogPreference
	{
		int m_hour;
		int m_minute;

		public TimePreference(Context context)
			: this(context, null) { }
		public TimePreference(Context context, IAttributeSet? attrs)
			: this(context, attrs, 0) { }
		public TimePreference(Context context, IAttributeSet? attrs, int defStyleAttr)
			: this(context, attrs, defStyleAttr, 0) { }
		public TimePreference(Context context, IAttributeSet? attrs, int defStyleAttr, int defStyleRes)
			: base(context, attrs, defStyleAttr, defStyleRes)
		{
			// The optional useSimpleSummaryProvider attribute defaults to false. When true, it
			// installs the shared provider that shows the stored time as the summary.
			using (var attributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.TimePreference, defStyleAttr, defStyleRes)) {
				var useSimpleSummaryProvider = attributes.GetBoolean(Resource.Styleable.TimePreference_useSimpleSummaryProvider, false);
				if (useSimpleSummaryProvider)
					SummaryProvider = SimpleSummaryProvider.Instance;
				attributes.Recycle();
			}
		}

		public int Hour
		{
			get => m_hour;
			set {
				m_hour = value;
				OnChange();
			}
		}
		public int Minute
		{
			get => m_minute;
			set {
				m_minute = value;
				OnChange();
			}
		}
		public string? StoredValue
		{
			// Zero-padded invariant text, for example hour 7 and minute 5 give "07:05", which
			// matches the HH:mm pattern that SetStoredValueInternal parses.
			get => string.Format(CultureInfo.InvariantCulture, "{0:D2}:{1:D2}", m_hour, m_minute);
			set {
				SetStoredValueInternal(value);
				OnChange();
			}
		}
		public TimeOnly Value
		{
			get => new(m_hour, m_minute);
			set {
				m_hour = value.Hour;
				m_minute = value.Minute;
				OnChange();
			}
		}

		void OnChange()
		{
			this.PersistString(StoredValue);
			this.NotifyChanged();
		}

		/// <summary>
		/// Null or unparsable text leaves the fields unchanged, and this helper persists nothing.
		/// The StoredValue setter still persists the old time afterwards.
		/// </summary>
		void SetStoredValueInternal(string? value)
		{
			if (value == null) return;
			if (!TimeOnly.TryParseExact(value, "HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out TimeOnly t))
				return;
			m_hour = t.Hour;
			m_minute = t.Minute;
		}

		protected override void OnSetInitialValue(Java.Lang.Object? defaultValue)
		{
			base.OnSetInitialValue(defaultValue);
			// GetPersistedString returns the saved string, or the cast default when nothing was
			// saved yet.
			SetStoredValueInternal(GetPersistedString((string?)defaultValue));
		}

		sealed class SimpleSummaryProvider : Java.Lang.Object, Preference.ISummaryProvider
		{
			static SimpleSummaryProvider? s_instance;
			public static SimpleSummaryProvider Instance => s_instance ??= new();
			public ICharSequence? ProvideSummaryFormatted(Preference pref)
			{
				// TimeOnly.ToString with a culture uses that culture's short time pattern.
				return new Java.Lang.String((pref is TimePreference t) ? t.Value.ToString(SharedCultures.CurrentUICulture) : null);
			}
		}
	}

	internal sealed class TimePreferenceDialogFragment : PreferenceDialogFragmentCompat
	{
		TimePicker? _timePicker;

		/// <summary>
		/// The "key" argument is the one the base PreferenceDialogFragmentCompat reads to find its
		/// preference.
		/// </summary>
		public static TimePreferenceDialogFragment Create(string key)
		{
			var fragment = new TimePreferenceDialogFragment();
			var args = new Bundle(1);
			args.PutString("key", key);
			fragment.Arguments = args;
			return fragment;
		}

		protected override View OnCreateDialogView(Context context)
		{
			// Kept in a field so that binding and closing can reach the picker directly.
			return _timePicker = new TimePicker(context);
		}

		protected override void OnBindDialogView(View view)
		{
			base.OnBindDialogView(view);
			var t = (TimePreference)Preference!;
			_timePicker!.SetIs24HourView(Java.Lang.Boolean.ValueOf(true));
			// Hour and Minute exist only from API 23 on; earlier versions use the boxed
			// CurrentHour and CurrentMinute.
			if (OperatingSystem.IsAndroidVersionAtLeast(23)) {
				_timePicker.Hour = t.Hour;
				_timePicker.Minute = t.Minute;
			}
			else {
				_timePicker.CurrentHour = Integer.ValueOf(t.Hour);
				_timePicker.CurrentMinute = Integer.ValueOf(t.Minute);
			}
		}

		public override void OnDialogClosed(bool positiveResult)
		{
			if (positiveResult) {
				var t = (TimePreference)Preference!;
				if (OperatingSystem.IsAndroidVersionAtLeast(23)) {
					// Each setter persists and notifies on its own, so the hour is saved before
					// the minute is applied.
					t.Hour = _timePicker!.Hour;
					t.Minute = _timePicker.Minute;
				}
				else {
					t.Hour = _timePicker!.CurrentHour.IntValue();
					t.Minute = _timePicker.CurrentMinute.IntValue();
				}
			}
			_timePicker!.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing) _timePicker!.Dispose();
		}
	}
}
