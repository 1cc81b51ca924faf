using Pellaren.EEW.CWAOpenData.Model;
using System;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;


namespace Pellaren.EEW.CWAOpenData
{
    [JsonSourceGenerationOptions(Converters = new Type[] {typeof(NonstandardDateTimeJsonConverter)})]
    [JsonSerializable(typeof(CWAResult))]
    internal sealed partial class SerializationContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
    }
}
