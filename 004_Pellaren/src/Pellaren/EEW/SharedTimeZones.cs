using System.Collections.Concurrent;

namespace Pellaren.EEW {
	/// <summary>
	/// Time zones shared by id. A zone the system does not know is made with the fixed offset.
	/// </summary>
	public static class SharedTimeZones {
		private static readonly ConcurrentDictionary<string, TimeZoneInfo> s_timeZones = new();

		public static TimeZoneInfo GetTimeZone(string id, TimeSpan offset) => s_timeZones.GetOrAdd(id, _ =>
			TimeZoneInfo.TryFindSystemTimeZoneById(id, out var zone) ? zone : TimeZoneInfo.CreateCustomTimeZone(id, offset, id, id));
	}
}
