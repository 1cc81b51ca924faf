using System;
using System.Globalization;

namespace Pellaren.EEW.FANStudio;

/// <summary>
/// The feed gives every time in China Standard Time, whatever the source; place names come in the
/// language of each source's own culture.
/// </summary>
public static class Local {
	public static readonly CultureInfo Culture = SharedCultures.Get("zh-CN");
	public static readonly CultureInfo TaiwanCulture = SharedCultures.Get("zh-TW");
	public static readonly CultureInfo HongKongCulture = SharedCultures.Get("zh-HK");
	public static readonly CultureInfo SouthKoreaCulture = SharedCultures.Get("ko-KR");
	public static readonly CultureInfo UnitedStatesCulture = SharedCultures.Get("en-US");
	public static readonly TimeSpan TimeZoneOffset = TimeSpan.FromHours(8);
	public static readonly TimeZoneInfo TimeZone = SharedTimeZones.GetTimeZone("China Standard Time", TimeZoneOffset);
}
