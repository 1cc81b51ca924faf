using System.Text.Json.Serialization;

namespace Pellaren.EEW.JMA.Map {
	/// <summary>
	/// A place with a JMA code, its name and the name's reading.
	/// </summary>
	public record JMASeisCodedLocation<T>(
		[property: JsonPropertyName("code")] T Code,
		[property: JsonPropertyName("name")] string Name,
		[property: JsonPropertyName("furigana")] string Furigana
	);
}
