using System.Text.Json.Serialization;

namespace Pellaren.EEW.GeoNet.Model {
    /// <summary>
    /// The peak motions one strong-motion station recorded. Accelerations are in %g, velocities
    /// in cm/s, the distance to the epicentre in km; Location is the sensor's location code.
    /// </summary>
    public record GeoNetStrongStation(
        [property: JsonPropertyName("distance")] float Distance,
        [property: JsonPropertyName("location")] string Location,
        [property: JsonPropertyName("mmi")] int MMI,
        [property: JsonPropertyName("name")] string Name,
        [property: JsonPropertyName("network")] string Network,
        [property: JsonPropertyName("pga_h")] double PGA_H,
        [property: JsonPropertyName("pga_v")] double PGA_V,
        [property: JsonPropertyName("pgv_h")] double PGV_H,
        [property: JsonPropertyName("pgv_v")] double PGV_V,
        [property: JsonPropertyName("station")] string Station
    );
}
