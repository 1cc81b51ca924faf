/*
 * A GeoJSON feature collection of strong-motion stations with a metadata object. Its features and
 * bbox go to the base collection's constructor.
 */
using Pellaren.EEW.Models.GeoJSON;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.GeoNet.Model {
    public record GeoNetStrong(
        [property: JsonPropertyName("metadata")] GeoNetStrongMetadata Metadata,
        [property: JsonPropertyName("features")] Feature<GeoNetStrongStation>[] Features,
        [property: JsonPropertyName("bbox")] double[] BoundingBox
    ) : FeatureCollection<GeoNetStrongStation>(Features, BoundingBox);
}
