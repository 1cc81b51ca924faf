using System;
using System.Globalization;

namespace Pellaren.EEW.GeoNet {
	public static class Local {
		/// <summary>
		/// GeoNet names places in New Zealand English.
		/// </summary>
		public static readonly CultureInfo Culture = SharedCultures.Get("en-NZ");
		/// <summary>
		/// New Zealand time, with daylight saving where the system knows the zone; the standard
		/// offset otherwise.
		/// </summary>
		public static readonly TimeZoneInfo TimeZone = SharedTimeZones.GetTimeZone("Pacific/Auckland", TimeSpan.FromHours(12));
	}
}
