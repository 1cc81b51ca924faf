using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData {
    [JsonSerializable(typeof(Model.CWAResult))]
    [JsonSourceGenerationOptions(
        Converters = [typeof(NonstandardDateTimeJsonConverter),]
        )]
    internal sealed partial class SerializerContext : JsonSerializerContext {
    }
}
