using System.Text.Json.Serialization;

namespace Pellaren.EEW.JMA.Map {
	/// <summary>
	/// The properties of a JMA area feature (a forecast area or a tsunami forecast area), as the
	/// JMA GIS data names them.
	/// </summary>
	public sealed record JMAAreaProperties(
		[property: JsonPropertyName("code")] string Code,
		[property: JsonPropertyName("name")] string Name,
		[property: JsonPropertyName("namekana")] string NameKana
	);
}
