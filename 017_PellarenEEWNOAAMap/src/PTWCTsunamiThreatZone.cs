/*
 * Immutable record holding one threat zone, filled from JSON by System.Text.Json.
 */
using System.Text.Json.Serialization;

namespace Pellaren.EEW.NOAA.Map;

/// <summary>
/// FIPS and ISO have no JsonPropertyName, so they bind to JSON keys spelled exactly FIPS and ISO.
/// </summary>
internal sealed record class PTWCTsunamiThreatZone(
	[property: JsonPropertyName("location")] string Location,
	[property: JsonPropertyName("name")] string Name,
	string FIPS,
	string ISO,
	[property: JsonPropertyName("lat")] float Latitude,
	[property: JsonPropertyName("lon")] float Longitude
);
