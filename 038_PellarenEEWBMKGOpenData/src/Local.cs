using System;
using System.Globalization;

namespace Pellaren.EEW.BMKGOpenData;

public static class Local {
	public static readonly CultureInfo Culture = SharedCultures.Get("id-ID");
	/// <summary>
	/// BMKG gives its times in Western Indonesia Time (WIB, UTC+7).
	/// </summary>
	public static readonly TimeSpan TimeZoneOffset = TimeSpan.FromHours(7);
	public static readonly TimeZoneInfo TimeZone = SharedTimeZones.GetTimeZone("SE Asia Standard Time", TimeZoneOffset);
}
