#region
using Pellaren.EEW.CWAOpenData.Model;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
#endregion

namespace Pellaren.EEW.CWAOpenData {
    [JsonSourceGenerationOptions(Converters = [typeof(NonstandardDateTimeJsonConverter)])]
    [JsonSerializable(typeof(CWAResult))]
    sealed partial class SerializationContext : JsonSerializerContext;
}
