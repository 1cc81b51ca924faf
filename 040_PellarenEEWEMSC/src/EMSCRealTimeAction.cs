using System;
using System.Text.Json.Serialization;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.EMSC;

/// <summary>
/// One message of the EMSC real-time feed: "create" for a new event, "update" for a revised one,
/// with the event as a GeoJSON feature.
/// </summary>
public sealed record EMSCRealTimeAction(
	[property: JsonPropertyName("action")] string Action,
	[property: JsonPropertyName("data")] Feature<EMSCRealTimeEvent>? Data
) {
	[JsonIgnore]
	public EMSCRealTimeEvent? Event => Data?.Properties;
}

/// <summary>
/// An event's properties; times are UTC, the depth in kilometres.
/// </summary>
public sealed record EMSCRealTimeEvent(
	[property: JsonPropertyName("unid")] string Id,
	[property: JsonPropertyName("time")] DateTime Time,
	[property: JsonPropertyName("lastupdate")] DateTime LastUpdate,
	[property: JsonPropertyName("lat")] float Latitude,
	[property: JsonPropertyName("lon")] float Longitude,
	[property: JsonPropertyName("depth")] float Depth,
	[property: JsonPropertyName("mag")] float Magnitude,
	[property: JsonPropertyName("magtype")] string MagnitudeType,
	[property: JsonPropertyName("flynn_region")] string FlinnEngdahlRegion
);
