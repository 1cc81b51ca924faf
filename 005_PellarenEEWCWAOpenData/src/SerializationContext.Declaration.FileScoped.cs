using System.Text.Json.Serialization;
using Pellaren.EEW.CWAOpenData.Model;

namespace Pellaren.EEW.CWAOpenData;

[JsonSourceGenerationOptions(Converters = [typeof(NonstandardDateTimeJsonConverter)])]
[JsonSerializable(typeof(CWAResult))]
sealed partial class SerializationContext : JsonSerializerContext;
