using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.JMA.Map {
	[JsonSerializable(typeof(IReadOnlyDictionary<string, JMASeisArea>))]
	[JsonSerializable(typeof(IReadOnlyCollection<JMASeisStation>))]
	[JsonSerializable(typeof(Models.GeoJSON.FeatureCollection<JMAAreaProperties>))]
	[JsonSourceGenerationOptions(Converters = [ typeof(Models.GeoJSON.PositionConverter) ], AllowOutOfOrderMetadataProperties = true)]
	public sealed partial class SerializerContext : JsonSerializerContext;
}
