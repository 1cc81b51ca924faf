using Pellaren.EEW.CWAOpenData.Model;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData {
	[JsonSerializable(typeof(CWAResult))]
	[JsonSourceGenerationOptions(Converters = [typeof(NonstandardDateTimeJsonConverter)])]
	internal sealed partial class SerializerContext : JsonSerializerContext {
	}
}
