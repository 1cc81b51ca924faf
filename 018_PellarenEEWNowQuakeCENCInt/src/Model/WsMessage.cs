/*
 * Defines the JSON message shapes for a WebSocket feed. The "type" property selects the record to
 * deserialize: "heartbeat" gives a WsHeartbeat and "data" gives an earthquake WsData. A caller can
 * pattern-match on the returned record to tell the two apart.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.NowQuakeCENCInt.Model {
	/// <summary>
	/// Because unrecognized discriminators are ignored, an unknown "type" value deserializes as a
	/// bare WsMessage instead of throwing.
	/// </summary>
	[JsonPolymorphic(TypeDiscriminatorPropertyName = "type", IgnoreUnrecognizedTypeDiscriminators = true)]
	[JsonDerivedType(typeof(WsHeartbeat), "heartbeat")]
	[JsonDerivedType(typeof(WsData), "data")]
	public record class WsMessage();
	public record class WsHeartbeat(
		[property:JsonPropertyName("time")] long Time,
		[property:JsonPropertyName("conn_id")] string ConnectionId
	) : WsMessage;
	/// <summary>
	/// Depth and both intensity fields are nullable, so JSON null maps to null there; the other
	/// float fields have no null state.
	/// </summary>
	public record class WsData(
		[property:JsonPropertyName("eq_id")] string EarthquakeId,
		[property:JsonPropertyName("happen_time")] DateTime HappenTime,
		[property:JsonPropertyName("update_time")] DateTime UpdateTime,
		[property:JsonPropertyName("hypocenter")] string Hypocenter,
		[property:JsonPropertyName("magnitude")] float Magnitude,
		[property:JsonPropertyName("depth")] float? Depth,
		[property:JsonPropertyName("latitude")] float Latitude,
		[property:JsonPropertyName("longitude")] float Longitude,
		[property:JsonPropertyName("maxintensity")] float? MaxIntensity,
		[property:JsonPropertyName("maxforecastintensity")] float? MaxForecastIntensity,
		[property:JsonPropertyName("info")] string Info,
		[property:JsonPropertyName("stations")] IReadOnlyCollection<Station> Stations,
		[property:JsonPropertyName("forecast")] string Forecast
	) : WsMessage;
}
