/*
 * Holds the zh-CN culture and the fixed UTC+8 offset and time zone that the other classes use for
 * the source's times.
 */
using System;
using System.Globalization;
using System.Text.Json;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.NowQuakeCENCInt;

public static class Local {
	public static readonly CultureInfo Culture = SharedCultures.Get("zh-CN");
	public static readonly TimeSpan TimeZoneOffset = TimeSpan.FromHours(8);
	public static readonly TimeZoneInfo TimeZone = SharedTimeZones.GetTimeZone("China Standard Time", TimeZoneOffset);
}
