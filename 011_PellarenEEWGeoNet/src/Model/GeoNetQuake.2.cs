/*
 * An immutable record for one GeoNet earthquake. It binds the id, time, depth, magnitude, MMI,
 * locality and quality to lower-case JSON properties, and reads time as a DateTimeOffset.
 */
using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.GeoNet.Model {
    public record GeoNetQuake(
        [property: JsonPropertyName("publicID")] string PublicID,
        [property: JsonPropertyName("time")] DateTimeOffset Time,
        [property: JsonPropertyName("depth")] double Depth,
        [property: JsonPropertyName("magnitude")] double Magnitude,
        [property: JsonPropertyName("mmi")] int MMI,
        [property: JsonPropertyName("locality")] string Locality,
        [property: JsonPropertyName("quality")] string Quality
    );
}
