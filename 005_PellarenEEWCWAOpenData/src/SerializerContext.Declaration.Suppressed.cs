using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Pellaren.EEW.CWAOpenData.Model;

namespace Pellaren.EEW.CWAOpenData;

[JsonSourceGenerationOptions(
    Converters = [typeof(NonstandardDateTimeJsonConverter)]
)]
[SuppressMessage("Interoperability", "SYSLIB1224", Justification = "Negligible penalty")]
[JsonSerializable(typeof(CWAResult))]
sealed partial class SerializerContext : JsonSerializerContext
{
}
