using System.Collections.Generic;
using System.Text.Json.Serialization;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.BMKGOpenData.Map {
	/// <summary>
	/// The bundled Indonesian boundaries, centres and aliases.
	/// </summary>
	[JsonSerializable(typeof(FeatureCollection<IndonesiaAdminBound2Properties>))]
	[JsonSerializable(typeof(IReadOnlyDictionary<string, Position?>))]
	[JsonSerializable(typeof(IReadOnlyDictionary<string, string>))]
	[JsonSourceGenerationOptions(Converters = [typeof(PositionConverter)], AllowOutOfOrderMetadataProperties = true)]
	internal partial class SerializerContext : JsonSerializerContext;
}
