using Pellaren.EEW.CWA;
using Pellaren.EEW.CWAOpenData.Model;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData {
	[JsonSerializable(typeof(CWAResult))]
	[JsonSourceGenerationOptions(Converters = [typeof(NonstandardDateTimeJsonConverter)])]
	sealed partial class SerializationContext : JsonSerializerContext {}
}
