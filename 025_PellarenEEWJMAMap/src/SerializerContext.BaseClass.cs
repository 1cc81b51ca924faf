namespace Pellaren.EEW.JMA.Map;

public sealed partial class SerializerContext : System.Text.Json.Serialization.JsonSerializerContext {
}
