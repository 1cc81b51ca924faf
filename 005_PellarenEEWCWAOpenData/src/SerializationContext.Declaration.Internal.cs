using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData;

[JsonSourceGenerationOptions(
	Converters = [
		typeof(NonstandardDateTimeJsonConverter),
	]
)]
[JsonSerializable(typeof(Model.CWAResult))]
internal sealed partial class SerializationContext : JsonSerializerContext;
