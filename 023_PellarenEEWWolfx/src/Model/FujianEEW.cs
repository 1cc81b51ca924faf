using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Wolfx.Model {
	/// <summary>
	/// 福建省地震局地震预警 (fj_eew). The reports of one event share the event id before its "_"
	/// and count up their report number; the feed gives no depth. Times are China Standard Time.
	/// </summary>
	public sealed record class FujianEEW(
		[property: JsonPropertyName("EventID")] string EventId,
		[property: JsonPropertyName("ReportTime"), JsonConverter(typeof(LocalTimeConverter))] DateTime ReportTime,
		[property: JsonPropertyName("ReportNum")] int ReportNum,
		[property: JsonPropertyName("OriginTime"), JsonConverter(typeof(LocalTimeConverter))] DateTime OriginTime,
		[property: JsonPropertyName("HypoCenter")] string HypoCenter,
		[property: JsonPropertyName("Latitude")] float Latitude,
		[property: JsonPropertyName("Longitude")] float Longitude,
		[property: JsonPropertyName("Magunitude")] float Magnitude,
		[property: JsonPropertyName("isFinal")] bool IsFinal
	);
}
