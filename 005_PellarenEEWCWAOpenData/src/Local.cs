using System;
using System.Globalization;

namespace Pellaren.EEW.CWAOpenData;

public static class Local {
	public static readonly CultureInfo Culture = SharedCultures.Get("zh-TW");
	/// <summary>
	/// The reports' times are Taiwan times (UTC+8).
	/// </summary>
	public static readonly TimeSpan TimeZoneOffset = TimeSpan.FromHours(8);
	public static readonly TimeZoneInfo TimeZone = SharedTimeZones.GetTimeZone("Taipei Standard Time", TimeZoneOffset);
}
