using Pellaren.EEW.Models.GeoJSON;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData.Map {
	/// <summary>
	/// Reads the GIS data of the tsunami warning areas.
	/// </summary>
	[JsonSerializable(typeof(FeatureCollection<CWATsunamiAreaProperties>))]
	[JsonSourceGenerationOptions(Converters = [typeof(PositionConverter)], AllowOutOfOrderMetadataProperties = true)]
	internal sealed partial class SerializerContext : JsonSerializerContext;
}
