using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Wolfx.Model {
	/// <summary>
	/// 中国地震预警网地震预警 (cenc_eew). The reports of one event share the event id and count up
	/// their report number. Times are China Standard Time.
	/// </summary>
	public sealed record class CENCEEW(
		[property: JsonPropertyName("EventID")] string EventId,
		[property: JsonPropertyName("ReportTime"), JsonConverter(typeof(LocalTimeConverter))] DateTime ReportTime,
		[property: JsonPropertyName("ReportNum")] int ReportNum,
		[property: JsonPropertyName("OriginTime"), JsonConverter(typeof(LocalTimeConverter))] DateTime OriginTime,
		[property: JsonPropertyName("HypoCenter")] string HypoCenter,
		[property: JsonPropertyName("Latitude")] float Latitude,
		[property: JsonPropertyName("Longitude")] float Longitude,
		[property: JsonPropertyName("Magnitude")] float Magnitude,
		[property: JsonPropertyName("Depth")] float? Depth,
		[property: JsonPropertyName("MaxIntensity")] float? MaxIntensity
	);
}
