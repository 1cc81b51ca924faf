using System.Text.Json.Serialization;

namespace Pellaren.EEW.GeoNet.Model {
    /// <summary>
    /// The quake that processed strong-motion data belongs to, from the collection's "metadata"
    /// member. It carries no origin time.
    /// </summary>
    public record GeoNetStrongMetadata(
        [property: JsonPropertyName("author")] string Author,
        [property: JsonPropertyName("depth")] float Depth,
        [property: JsonPropertyName("description")] string Description,
        [property: JsonPropertyName("event_id")] string EventID,
        [property: JsonPropertyName("latitude")] float Latitude,
        [property: JsonPropertyName("longitude")] float Longitude,
        [property: JsonPropertyName("mag_type")] string MagnitudeType,
        [property: JsonPropertyName("magnitude")] float Magnitude,
        [property: JsonPropertyName("version")] string Version
    );
}
