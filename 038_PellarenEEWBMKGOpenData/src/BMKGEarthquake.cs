using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.BMKGOpenData;

/// <summary>
/// One earthquake of the BMKG feeds ("Infogempa.gempa"). BMKG writes every value as a string;
/// the coordinates are "lat,lon" and the felt intensities a list such as "III Kab. Sukabumi, II - III Cianjur".
/// </summary>
public sealed record BMKGEarthquake(
	[property: JsonPropertyName("DateTime")] DateTimeOffset DateTime,
	[property: JsonPropertyName("Coordinates")] string Coordinates,
	[property: JsonPropertyName("Magnitude"), JsonNumberHandling(JsonNumberHandling.AllowReadingFromString)] float Magnitude,
	[property: JsonPropertyName("Kedalaman")] string Depth,
	[property: JsonPropertyName("Wilayah")] string Region,
	[property: JsonPropertyName("Dirasakan")] string? Intensity
);

/// <summary>
/// A BMKG feed: autogempa.json holds one earthquake in "gempa", the lists (gempaterkini.json,
/// gempadirasakan.json) an array of them.
/// </summary>
internal sealed record BMKGFeed([property: JsonPropertyName("Infogempa")] BMKGFeedBody Body);

internal sealed record BMKGFeedBody(
	[property: JsonPropertyName("gempa"), JsonConverter(typeof(BMKGEarthquakeListConverter))] IReadOnlyList<BMKGEarthquake> Earthquakes
);

/// <summary>
/// Reads "gempa" as a list whether it holds one object or an array.
/// </summary>
internal sealed class BMKGEarthquakeListConverter : JsonConverter<IReadOnlyList<BMKGEarthquake>> {
	public override IReadOnlyList<BMKGEarthquake> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
		reader.TokenType == JsonTokenType.StartArray
			? JsonSerializer.Deserialize(ref reader, SerializerContext.Default.BMKGEarthquakeArray) ?? []
			: [JsonSerializer.Deserialize(ref reader, SerializerContext.Default.BMKGEarthquake) ?? throw new JsonException("Null earthquake.")];

	public override void Write(Utf8JsonWriter writer, IReadOnlyList<BMKGEarthquake> value, JsonSerializerOptions options) =>
		JsonSerializer.Serialize(writer, [.. value], SerializerContext.Default.BMKGEarthquakeArray);
}
