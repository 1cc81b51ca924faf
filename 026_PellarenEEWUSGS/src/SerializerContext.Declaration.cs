using System.Text.Json.Serialization;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.USGS.Model;

namespace Pellaren.EEW.USGS {
	/// <summary>
	/// The summary feed, the detail of an earthquake and ShakeMap contours. Geometries may name
	/// their "type" after their coordinates, hence <c>AllowOutOfOrderMetadataProperties</c>.
	/// </summary>
	[JsonSerializable(typeof(USGSEarthquakes))]
	[JsonSerializable(typeof(Feature<USGSEarthquakeDetail>))]
	[JsonSerializable(typeof(USGSContours))]
	[JsonSourceGenerationOptions(Converters = [typeof(PositionConverter), typeof(MalformedDoubleArrayJsonConverter)], AllowOutOfOrderMetadataProperties = true)]
	internal sealed partial class SerializerContext : JsonSerializerContext;
}
