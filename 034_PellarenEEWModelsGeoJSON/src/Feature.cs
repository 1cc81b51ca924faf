using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Models.GeoJSON {
	/// <summary>
	/// A GeoJSON feature: a geometry (null when the feature has none) with its properties.
	/// </summary>
	public record Feature<T>(
		[property: JsonPropertyName("id")] JsonElement Id,
		[property: JsonPropertyName("geometry")] Geometry Geometry,
		[property: JsonPropertyName("properties")] T Properties,
		double[] BoundingBox
	) : GeoJSONObject(BoundingBox);

	public record FeatureCollection<T>([property: JsonPropertyName("features")] Feature<T>[] Features, double[] BoundingBox) : GeoJSONObject(BoundingBox);
}
