using Pellaren.EEW.CWAOpenData.Model;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData {
	[JsonSourceGenerationOptions(Converters = [typeof(NonstandardDateTimeJsonConverter)])]
	[JsonSerializable(typeof(CWAResult))]
	internal sealed partial class SerializerContext : JsonSerializerContext {
	}
}
