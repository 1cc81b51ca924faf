using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Wolfx.Model {
	/// <summary>
	/// 中国地震台网地震速报, one entry of the list (cenc_eqlist). The feed writes every value as
	/// text, numbers too; the type is "automatic" (自动测定) or "reviewed" (正式测定). Times are
	/// China Standard Time.
	/// </summary>
	public sealed record class CENCEarthquake(
		[property: JsonPropertyName("type")] string Type,
		[property: JsonPropertyName("EventID")] string EventId,
		[property: JsonPropertyName("time"), JsonConverter(typeof(LocalTimeConverter))] DateTime Time,
		[property: JsonPropertyName("location")] string Location,
		[property: JsonPropertyName("magnitude")] string Magnitude,
		[property: JsonPropertyName("depth")] string Depth,
		[property: JsonPropertyName("latitude")] string Latitude,
		[property: JsonPropertyName("longitude")] string Longitude
	);
}
