using System.Text.Json.Serialization;

namespace Pellaren.EEW.NowQuakeCENCInt.Model
{
	/// <summary>
	/// Nowquake CENC地理位置
	/// </summary>
	/// <param name="Province">省级行政区</param>
	/// <param name="City">市级行政区</param>
	/// <param name="County">县级行政区</param>
	/// <param name="Town">乡镇级行政区</param>
	/// <param name="PlaceName">地点名</param>
	public record LocationName(
		[property:JsonPropertyName("province")]
		string Province,
		[property:JsonPropertyName("city")]
		string City,
		[property:JsonPropertyName("county")]
		string County,
		[property:JsonPropertyName("town")]
		string Town,
		[property:JsonPropertyName("placename")]
		string PlaceName
	);
}
