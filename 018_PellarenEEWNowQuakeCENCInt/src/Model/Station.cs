using System.Text.Json.Serialization;

namespace Pellaren.EEW.NowQuakeCENCInt.Model
{
	/// <summary>
	/// Nowquake CENC测站信息
	/// </summary>
	/// <param name="Code">测站代码</param>
	/// <param name="Id">测站ID</param>
	/// <param name="Name">测站名称</param>
	/// <param name="StationId">测站ID</param>
	/// <param name="Latitude">纬度（度）</param>
	/// <param name="Longitude">经度（度）</param>
	/// <param name="Distance">距离震中距离（千米）</param>
	/// <param name="Intensity">烈度</param>
	/// <param name="IntensityAcceleration">以加速度衰减关系计算的烈度</param>
	/// <param name="IntensityVelocity">以速度衰减关系计算的烈度</param>
	/// <param name="ForecastIntensity">预估烈度</param>
	/// <param name="IntensityDifference">烈度差</param>
	/// <param name="PGA">峰值加速度（cm/s²）</param>
	/// <param name="PGV">峰值速度（cm/s）</param>
	/// <param name="Place">台站三维位置（$经度,纬度|名称）</param>
	/// <param name="Vs30">Vs30（m/s）</param>
	/// <param name="PGAEW">峰值加速度EW分量（cm/s²）</param>
	/// <param name="PGANS">峰值加速度NS分量（cm/s²）</param>
	/// <param name="PGAUD">峰值加速度UD分量（cm/s²）</param>
	/// <param name="PGVEW">峰值速度EW分量（cm/s）</param>
	/// <param name="PGVNS">峰值速度NS分量（cm/s）</param>
	/// <param name="PGVUD">峰值速度UD分量（cm/s）</param>
	/// <param name="LocationName">地理位置</param>
	public record Station(
		[property:JsonPropertyName("code")]
		string Code,
		[property:JsonPropertyName("id")]
		string Id,
		[property:JsonPropertyName("name")]
		string Name,
		[property:JsonPropertyName("stationid")]
		string StationId,
		[property:JsonPropertyName("latitude")]
		float Latitude,
		[property:JsonPropertyName("longitude")]
		float Longitude,
		[property:JsonPropertyName("distance")]
		double Distance,
		[property:JsonPropertyName("int")]
		float Intensity,
		[property:JsonPropertyName("IA")]
		float? IntensityAcceleration,
		[property:JsonPropertyName("IV")]
		float? IntensityVelocity,
		[property:JsonPropertyName("forecast_int")]
		double? ForecastIntensity,
		[property:JsonPropertyName("int_diff")]
		double? IntensityDifference,
		[property:JsonPropertyName("pga")]
		float PGA,
		[property:JsonPropertyName("pgv")]
		float PGV,
		[property:JsonPropertyName("place")]
		string Place,
		[property:JsonPropertyName("vs30")]
		double Vs30,
		[property:JsonPropertyName("pgaEW")]
		double PGAEW,
		[property:JsonPropertyName("pgaNS")]
		double PGANS,
		[property:JsonPropertyName("pgaUD")]
		double PGAUD,
		[property:JsonPropertyName("pgvEW")]
		double PGVEW,
		[property:JsonPropertyName("pgvNS")]
		double PGVNS,
		[property:JsonPropertyName("pgvUD")]
		double PGVUD,
		[property:JsonPropertyName("location_name")]
		LocationName LocationName
	);
}
