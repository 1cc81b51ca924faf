using System.Text.Json.Serialization;
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.GeoNet;

[JsonSerializable(typeof(FeatureCollection<GeoNetQuake>))]
[JsonSerializable(typeof(FeatureCollection<GeoNetQuakeHistory>))]
[JsonSerializable(typeof(GeoNetStrong))]
[JsonSourceGenerationOptions(
	Converters = [
		typeof(PositionConverter),
	],
	AllowOutOfOrderMetadataProperties = true
)]
internal sealed partial class SerializerContext : JsonSerializerContext;
