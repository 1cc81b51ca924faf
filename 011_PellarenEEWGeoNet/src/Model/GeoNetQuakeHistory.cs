using System;
using System.Text.Json.Serialization;
using Pellaren.EEW.Core;

namespace Pellaren.EEW.GeoNet.Model;

/// <summary>
/// GeoNet 地震历史数据
/// </summary>
/// <param name="PublicID">ID</param>
/// <param name="Time">发震时刻</param>
/// <param name="ModificationTime">修改时间</param>
/// <param name="Depth">震源深度 (公里)</param>
/// <param name="Magnitude">震级</param>
/// <param name="MMI">最大地震烈度</param>
/// <param name="Locality">地震地名</param>
/// <param name="Quality">质量</param>
public record GeoNetQuakeHistory(
	[property: JsonPropertyName("publicID"), ID] string PublicID,
	[property: JsonPropertyName("time"), Time] DateTimeOffset Time,
	[property: JsonPropertyName("modificationTime")] DateTimeOffset ModificationTime,
	[property: JsonPropertyName("depth"), Depth] double Depth,
	[property: JsonPropertyName("magnitude"), Magnitude] double Magnitude,
	[property: JsonPropertyName("mmi"), MMI] int MMI,
	[property: JsonPropertyName("locality")] string Locality,
	[property: JsonPropertyName("quality")] string Quality
) : Data {}
