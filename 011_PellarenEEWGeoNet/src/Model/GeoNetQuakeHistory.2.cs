/*
 * Adds a modificationTime to the quake record. The other seven values go to the GeoNetQuake
 * constructor in its own order, so a history entry can be used anywhere a GeoNetQuake is expected.
 */
using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.GeoNet.Model {
    public record GeoNetQuakeHistory(
        [property: JsonPropertyName("publicID")] string PublicID,
        [property: JsonPropertyName("time")] DateTimeOffset Time,
        [property: JsonPropertyName("modificationTime")] DateTimeOffset ModificationTime,
        [property: JsonPropertyName("depth")] double Depth,
        [property: JsonPropertyName("magnitude")] double Magnitude,
        [property: JsonPropertyName("mmi")] int MMI,
        [property: JsonPropertyName("locality")] string Locality,
        [property: JsonPropertyName("quality")] string Quality
    ) : GeoNetQuake(PublicID, Time, Depth, Magnitude, MMI, Locality, Quality) { }
}
