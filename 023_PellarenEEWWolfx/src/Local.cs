using System;
using System.Globalization;

namespace Pellaren.EEW.Wolfx;

/// <summary>
/// The feed gives each source's times as that source's local clock times: China Standard Time
/// for the mainland sources, Taiwan and Japan time for CWA and JMA. Place names come in each
/// source's own language.
/// </summary>
public static class Local {
	public static readonly CultureInfo Culture = SharedCultures.Get("zh-CN");
	public static readonly TimeZoneInfo TimeZone = SharedTimeZones.GetTimeZone("China Standard Time", TimeSpan.FromHours(8));
	public static readonly CultureInfo TaiwanCulture = SharedCultures.Get("zh-TW");
	public static readonly TimeZoneInfo TaiwanTimeZone = SharedTimeZones.GetTimeZone("Taipei Standard Time", TimeSpan.FromHours(8));
	public static readonly CultureInfo JapanCulture = SharedCultures.Get("ja-JP");
	public static readonly TimeZoneInfo JapanTimeZone = SharedTimeZones.GetTimeZone("Tokyo Standard Time", TimeSpan.FromHours(9));
}
