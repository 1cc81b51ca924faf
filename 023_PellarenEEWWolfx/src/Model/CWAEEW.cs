using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Wolfx.Model {
	/// <summary>
	/// 中央氣象署強震即時警報 (cwa_eew). The reports of one event share the id and count up their
	/// report number; the intensity is on the CWA scale ("4", "5弱"). Times are Taiwan time.
	/// </summary>
	public sealed record class CWAEEW(
		[property: JsonPropertyName("ID")] long Id,
		[property: JsonPropertyName("ReportTime"), JsonConverter(typeof(LocalTimeConverter))] DateTime ReportTime,
		[property: JsonPropertyName("ReportNum")] int ReportNum,
		[property: JsonPropertyName("OriginTime"), JsonConverter(typeof(LocalTimeConverter))] DateTime OriginTime,
		[property: JsonPropertyName("HypoCenter")] string HypoCenter,
		[property: JsonPropertyName("Latitude")] float Latitude,
		[property: JsonPropertyName("Longitude")] float Longitude,
		[property: JsonPropertyName("Magunitude")] float Magnitude,
		[property: JsonPropertyName("Depth")] float Depth,
		[property: JsonPropertyName("MaxIntensity")] string MaxIntensity,
		[property: JsonPropertyName("isCancel")] bool IsCancellation
	);
}
