using System.Text.Json;
using System.Text.Json.Serialization;
using Pellaren.EEW.CWAOpenData.Model;

namespace Pellaren.EEW.CWAOpenData;

[JsonSerializable(typeof(CWAResult))]
[JsonSourceGenerationOptions(Converters = [typeof(NonstandardDateTimeJsonConverter)])]
internal sealed partial class SerializerContext : JsonSerializerContext {

}
