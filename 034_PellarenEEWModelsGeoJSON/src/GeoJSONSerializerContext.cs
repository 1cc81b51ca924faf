using System.Text.Json.Serialization;

namespace Pellaren.EEW.Models.GeoJSON {
	/// <summary>
	/// Reads GeoJSON geometries. "type" may stand anywhere in an object, as GeoJSON allows, so a
	/// context that reads geometries needs <c>AllowOutOfOrderMetadataProperties</c> as here.
	/// </summary>
	[JsonSerializable(typeof(GeometryCollection))]
	[JsonSourceGenerationOptions(Converters = [typeof(PositionConverter)], AllowOutOfOrderMetadataProperties = true)]
	public sealed partial class GeoJSONSerializerContext : JsonSerializerContext;
}
