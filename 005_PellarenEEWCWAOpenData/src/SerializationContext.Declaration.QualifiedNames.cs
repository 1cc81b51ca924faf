namespace Pellaren.EEW.CWAOpenData
{
	[System.Text.Json.Serialization.JsonSourceGenerationOptions(
		Converters = [ typeof(NonstandardDateTimeJsonConverter) ]
	)]
	[System.Text.Json.Serialization.JsonSerializable(typeof(Model.CWAResult))]
	internal sealed partial class SerializationContext : global::System.Text.Json.Serialization.JsonSerializerContext
	{
	}
}
