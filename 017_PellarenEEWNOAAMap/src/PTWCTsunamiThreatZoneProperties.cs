/*
 * Immutable record holding a zone's JSON properties; each positional parameter is mapped by
 * JsonPropertyName to a snake_case key such as color_code or iso_3166_1_alpha_2_codes.
 */
using System.Text.Json.Serialization;

namespace Pellaren.EEW.NOAA.Map;

/// <summary>
/// Every member is a string, so under default options a JSON number or array in any of these keys
/// makes deserialization throw.
/// </summary>
internal sealed record class PTWCTsunamiThreatZoneProperties(
	[property: JsonPropertyName("iso3")] string ISO3Code,
	[property: JsonPropertyName("status")] string Status,
	[property: JsonPropertyName("color_code")] string ColorCode,
	[property: JsonPropertyName("name")] string Name,
	[property: JsonPropertyName("continent")] string Continent,
	[property: JsonPropertyName("region")] string Region,
	[property: JsonPropertyName("iso_3166_1_alpha_2_codes")] string ISO3166Code,
	[property: JsonPropertyName("french_short")] string FrenchShortName,
	[property: JsonPropertyName("alt_name")] string AlternativeNames
);
