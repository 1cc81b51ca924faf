/*
 * Holds the Japanese culture and the Tokyo Standard Time zone (UTC+9) shared by this source.
 */
using System;
using System.Globalization;

namespace Pellaren.EEW.JMAAtom {
	public static class Local {
		public static readonly CultureInfo Culture = SharedCultures.Get("ja-JP");
		public static readonly TimeZoneInfo TimeZone = SharedTimeZones.GetTimeZone("Tokyo Standard Time", TimeSpan.FromHours(9));
	}
}
