/*
 * Declares an immutable record that System.Text.Json can bind forecast-zone property objects to,
 * mapping upper-case JSON keys such as STATE, CWA and LAT onto typed members.
 */
using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.NOAA.Map;

/// <summary>
/// The property: target places each JsonPropertyName attribute on the generated property, which is
/// what the serializer reads when matching keys. Without it, the attribute would sit only on the
/// constructor parameter.
/// </summary>
internal sealed record NWSForecastZoneProperties(
    [property: JsonPropertyName("STATE")]
    string State,
    [property: JsonPropertyName("CWA")]
    string CWA,
    [property: JsonPropertyName("TIME_ZONE")]
    string TimeZone,
    [property: JsonPropertyName("FE_AREA")]
    string CardinalArea,
    [property: JsonPropertyName("ZONE")]
    string Zone,
    [property: JsonPropertyName("NAME")]
    string Name,
    [property: JsonPropertyName("STATE_ZONE")]
    string StateZone,
    [property: JsonPropertyName("LON")]
    float Longitude,
    [property: JsonPropertyName("LAT")]
    float Latitude,
    [property: JsonPropertyName("SHORTNAME")]
    string ShortName
);
