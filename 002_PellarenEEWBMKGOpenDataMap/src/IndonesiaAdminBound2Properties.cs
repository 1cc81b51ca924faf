/*
 * Typed properties of a level-2 boundary feature, read with System.Text.Json by their source keys.
 */
using System.Text.Json.Serialization;

namespace Pellaren.EEW.BMKGOpenData.Map {
	/// <summary>
	/// The property target puts each JsonPropertyName on the generated property, where the
	/// serializer reads it.
	/// </summary>
	internal sealed record IndonesiaAdminBound2Properties(
		[property: JsonPropertyName("Shape_Leng")] double ShapeLength,
		[property: JsonPropertyName("Shape_Area")] double ShapeArea,
		[property: JsonPropertyName("ADM2_EN")] string Level2EnglishName,
		[property: JsonPropertyName("ADM2_PCODE")] string Level2Code,
		[property: JsonPropertyName("ADM1_EN")] string Level1EnglishName,
		[property: JsonPropertyName("ADM1_PCODE")] string Level1Code,
		[property: JsonPropertyName("ADM0_EN")] string Level0EnglishName,
		[property: JsonPropertyName("ADM0_PCODE")] string Level0Code
	);
}
