using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Wolfx.Model {
	/// <summary>
	/// 四川省地震局地震预警 (sc_eew). The reports of one event share the event id before its "_"
	/// and count up their report number. Times are China Standard Time.
	/// </summary>
	public sealed record class SichuanEEW(
		[property: JsonPropertyName("EventID")] string EventId,
		[property: JsonPropertyName("ReportTime"), JsonConverter(typeof(LocalTimeConverter))] DateTime ReportTime,
		[property: JsonPropertyName("ReportNum")] int ReportNum,
		[property: JsonPropertyName("OriginTime"), JsonConverter(typeof(LocalTimeConverter))] DateTime OriginTime,
		[property: JsonPropertyName("HypoCenter")] string HypoCenter,
		[property: JsonPropertyName("Latitude")] float Latitude,
		[property: JsonPropertyName("Longitude")] float Longitude,
		[property: JsonPropertyName("Magunitude")] float Magnitude,
		[property: JsonPropertyName("Depth")] float? Depth,
		[property: JsonPropertyName("MaxIntensity")] float? MaxIntensity
	);
}
