/*
 * Reads GeoJSON through the library's model types and PositionConverter. The tests check that
 * positions are read longitude first, with an optional altitude, and that features keep their ids,
 * properties and bounding boxes. They also check that polygon geometries turn into rings of PointF
 * with longitude as X, and that positions are written back with only the values they hold.
 */
using PointF = System.Drawing.PointF;
using System.Text.Json;
using System.Text.Json.Serialization;
using Pellaren.EEW.Map;
using Pellaren.EEW.Models.GeoJSON;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// Property bag for each test feature, filled from the JSON "name" member.
/// </summary>
public sealed record AreaProperties([property: JsonPropertyName("name")] string Name);

[JsonSerializable(typeof(FeatureCollection<AreaProperties>))]
[JsonSourceGenerationOptions(Converters = [typeof(PositionConverter)], AllowOutOfOrderMetadataProperties = true)]
internal sealed partial class GeoJSONTestContext : JsonSerializerContext;

public class GeoJSONTests {
	[Fact]
	public void FeatureCollectionsReadPointsAndPolygonsLongitudeFirst() {
		const string json = """
			{ "type": "FeatureCollection", "features": [
				{ "type": "Feature", "id": 7, "properties": { "name": "Tokyo" },
				  "geometry": { "coordinates": [139.7, 35.7, -10], "type": "Point" } },
				{ "type": "Feature", "id": "b", "properties": { "name": "Box" }, "bbox": [0, 0, 1, 1],
				  "geometry": { "type": "Polygon", "coordinates": [[[0, 0], [1, 0], [1, 1], [0, 0]]] } },
				{ "type": "Feature", "properties": null, "geometry": null }
			] }
			""";

		var features = JsonSerializer.Deserialize(json, GeoJSONTestContext.Default.FeatureCollectionAreaProperties)!.Features;

		Assert.Equal(3, features.Length);
		var point = Assert.IsType<Point>(features[0].Geometry).Coordinates;
		Assert.Equal((139.7, 35.7, (double?)-10), (point.Longitude, point.Latitude, point.Altitude));
		// Id keeps the raw JSON value, because the ids here are a number in one feature and a
		// string in another.
		Assert.Equal(7, features[0].Id.GetInt32());
		Assert.Equal("Tokyo", features[0].Properties.Name);
		var ring = Assert.Single(Assert.IsType<Polygon>(features[1].Geometry).Coordinates);
		// A position with two numbers has no altitude.
		Assert.Equal((1.0, 0.0, (double?)null), (ring[1].Longitude, ring[1].Latitude, ring[1].Altitude));
		Assert.Equal([0, 0, 1, 1], features[1].BoundingBox);
		// A null geometry stays null instead of failing to read.
		Assert.Null(features[2].Geometry);
	}

	[Fact]
	public void PolygonGeometriesBecomeRingsOfPointsWithLongitudeAsX() {
		const string json = """
			{ "type": "GeometryCollection", "geometries": [
				{ "type": "MultiPolygon", "coordinates": [[[[10, 20], [11, 20], [10, 21], [10, 20]]], [[[30, -5], [31, -5], [30, -4], [30, -5]]]] },
				{ "type": "Polygon", "coordinates": [[[0, 0], [4, 0], [0, 4], [0, 0]], [[1, 1], [2, 1], [1, 2], [1, 1]]] },
				{ "type": "LineString", "coordinates": [[0, 0], [1, 1]] }
			] }
			""";

		var geometries = JsonSerializer.Deserialize(json, GeoJSONSerializerContext.Default.GeometryCollection)!.Geometries;

		// Each polygon becomes an array of rings, and each ring an array of points, so they can be
		// indexed.
		var multi = geometries[0].ToMultiPolygon().Select(p => p.Select(r => r.ToArray()).ToArray()).ToArray();
		Assert.Equal(2, multi.Length);
		// The second polygon has one ring, with X taken from longitude and Y from latitude.
		Assert.Equal([new PointF(30, -5), new PointF(31, -5), new PointF(30, -4), new PointF(30, -5)], Assert.Single(multi[1]));
		var polygon = Assert.Single(geometries[1].ToMultiPolygon()).ToArray();
		// A polygon with a hole gives two rings, the outer ring first.
		Assert.Equal(2, polygon.Length);
		Assert.Equal(new PointF(4, 0), polygon[0].ElementAt(1));
		// A LineString has no polygon form, so converting it throws ArgumentException.
		Assert.Throws<ArgumentException>(() => geometries[2].ToMultiPolygon());
	}

	[Fact]
	public void PositionsSkipElementsPastTheAltitudeAndWriteOnlyWhatTheyHold() {
		var options = new JsonSerializerOptions { Converters = { new PositionConverter() } };

		// The fourth number of the first position is skipped; only longitude, latitude and
		// altitude are kept.
		var position = JsonSerializer.Deserialize<Position[]>("[[1, 2, 3, 4], [5, 6]]", options)!;

		Assert.Equal(3, position[0].Altitude);
		Assert.Equal((5.0, 6.0, (double?)null), (position[1].Longitude, position[1].Latitude, position[1].Altitude));
		// The altitude is written only when present, so the second position is written as two
		// numbers.
		Assert.Equal("[[1,2,3],[5,6]]", JsonSerializer.Serialize(position, options));
		// A single number is too few for a position.
		Assert.Throws<JsonException>(() => JsonSerializer.Deserialize<Position>("[1]", options));
	}
}
