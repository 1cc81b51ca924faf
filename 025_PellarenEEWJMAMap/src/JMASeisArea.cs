using System.Text.Json.Serialization;

namespace Pellaren.EEW.JMA.Map {
	/// <summary>
	/// A forecast area of the seismic intensity stations: the point its label stands at, in degrees,
	/// and how many stations it has.
	/// </summary>
	public sealed record JMASeisArea(
		[property: JsonPropertyName("name")] string Name,
		[property: JsonPropertyName("furigana")] string Furigana,
		[property: JsonPropertyName("lat")] float Latitude,
		[property: JsonPropertyName("lon")] float Longitude,
		[property: JsonPropertyName("count")] int StationCount
	);
}
