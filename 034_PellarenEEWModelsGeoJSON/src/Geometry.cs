/*
 * Maps GeoJSON geometries to records: the value of the "type" member, spelled as a record's name,
 * picks one of seven shapes, and each shape inherits the bounding box and extension data of
 * GeoJSONObject. The coordinates nest deeper as the shapes grow: a Point holds one Position,
 * MultiPoint and LineString hold an array of them, MultiLineString and Polygon hold arrays of
 * arrays, and MultiPolygon holds three levels.
 */
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Models.GeoJSON {
	/// <summary>
	/// A GeoJSON geometry; its "type" member picks the shape.
	/// </summary>
	[JsonPolymorphic(TypeDiscriminatorPropertyName = "type")]
	[JsonDerivedType(typeof(Point), nameof(Point))]
	[JsonDerivedType(typeof(MultiPoint), nameof(MultiPoint))]
	[JsonDerivedType(typeof(LineString), nameof(LineString))]
	[JsonDerivedType(typeof(MultiLineString), nameof(MultiLineString))]
	[JsonDerivedType(typeof(Polygon), nameof(Polygon))]
	[JsonDerivedType(typeof(MultiPolygon), nameof(MultiPolygon))]
	[JsonDerivedType(typeof(GeometryCollection), nameof(GeometryCollection))]
	public record Geometry(double[] BoundingBox) : GeoJSONObject(BoundingBox);

	public record Point([property: JsonPropertyName("coordinates")] Position Coordinates, double[] BoundingBox) : Geometry(BoundingBox);

	public record MultiPoint([property: JsonPropertyName("coordinates")] Position[] Coordinates, double[] BoundingBox) : Geometry(BoundingBox);

	/// <summary>
	/// Same shape as MultiPoint; only the type name tells a path from loose points.
	/// </summary>
	public record LineString([property: JsonPropertyName("coordinates")] Position[] Coordinates, double[] BoundingBox) : Geometry(BoundingBox);

	public record MultiLineString([property: JsonPropertyName("coordinates")] Position[][] Coordinates, double[] BoundingBox) : Geometry(BoundingBox);

	/// <summary>
	/// A polygon: its first ring is the outline, any further rings are holes.
	/// </summary>
	public record Polygon([property: JsonPropertyName("coordinates")] Position[][] Coordinates, double[] BoundingBox) : Geometry(BoundingBox);

	public record MultiPolygon([property: JsonPropertyName("coordinates")] Position[][][] Coordinates, double[] BoundingBox) : Geometry(BoundingBox);

	/// <summary>
	/// Its members are geometries again, so collections can nest.
	/// </summary>
	public record GeometryCollection([property: JsonPropertyName("geometries")] Geometry[] Geometries, double[] BoundingBox) : Geometry(BoundingBox);
}
