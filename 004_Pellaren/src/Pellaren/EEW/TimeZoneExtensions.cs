using System.Globalization;

namespace Pellaren.EEW {
	public static class TimeZoneExtensions {
		/// <summary>
		/// The zone's offset from UTC at the time, as "UTC+09:00", "UTC-03:30" or "UTC".
		/// </summary>
		public static string ToTimeZoneString(this TimeZoneInfo timeZone, DateTimeOffset time) {
			var offset = timeZone.GetUtcOffset(time);
			if (offset == TimeSpan.Zero) return "UTC";
			return "UTC" + (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
		}
	}
}
