/*
 * Models one GeoNet strong-motion reading as a single station record whose coordinates come from
 * one JSON "location" array, read as longitude, latitude and an optional altitude that reads as 0
 * when absent. Each peak acceleration and velocity value carries an Intensity tag giving its
 * filter and component, and the vertical values may be missing. The station record also writes
 * itself out member by member through ISerializable.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Pellaren.EEW.Core;
using Pellaren.EEW.Service;
using Pellaren.Common;

namespace Pellaren.EEW.GeoNet.Model;

/// <summary>
/// GeoNet 强震数据
/// </summary>
/// <param name="Station">台站</param>
public record GeoNetStrong(
	[property: JsonPropertyName("station")] GeoNetStrongStation Station
) : Data {
}

/// <summary>
/// GeoNet 强震台站数据
/// </summary>
public record GeoNetStrongStation : Data, ISerializable {
	/// 坐标
	[property: JsonPropertyName("location")] public double[] Location { get; init; }

	/// 经度
	[JsonIgnore]
	public double Longitude { get => Location[0]; }
	/// 纬度
	[JsonIgnore]
	public double Latitude { get => Location[1]; }
	/// 海拔
	[JsonIgnore]
	public double Altitude { get => Location.Length > 2 ? Location[2] : 0; }

	/// 台站
	[JsonPropertyName("name")] public string Name { get; init; }
	/// 台网
	[JsonPropertyName("network")] public string Network { get; init; }

	/// 水平方向峰值加速度
	[JsonPropertyName("pga_h")]
	[Intensity(IntensityType.Arrival, IntensityType.Peak, IntensityFilterType.Acceleration, IntensityComponentType.Horizontal)]
	public double PGA_H { get; init; }
	/// 垂直方向峰值加速度
	[JsonPropertyName("pga_v")]
	[Intensity(IntensityType.Arrival, IntensityType.Peak, IntensityFilterType.Acceleration, IntensityComponentType.Vertical)]
	public double? PGA_V { get; init; }

	/// 水平方向峰值速度 (cm/s)
	[JsonPropertyName("pgv_h")]
	[Intensity(IntensityType.Arrival, IntensityType.Peak, IntensityFilterType.Velocity, IntensityComponentType.Horizontal)]
	public double PGV_H { get; init; }
	/// 垂直方向峰值速度 (cm/s)
	[JsonPropertyName("pgv_v")]
	[Intensity(IntensityType.Arrival, IntensityType.Peak, IntensityFilterType.Velocity, IntensityComponentType.Vertical)]
	public double? PGV_V { get; init; }

	/// <summary>
	/// Writes the members without enclosing object braces; the peak keys come from nameof, so they
	/// are written as "PGA_H" and so on, not the lowercase names read from JSON.
	/// </summary>
	void ISerializable.SerializeMembers(Utf8JsonWriter writer) {
		writer.WriteStartArray("location");
		writer.WriteNumberValue(Longitude);
		writer.WriteNumberValue(Latitude);
		// A two-element location stays two elements instead of gaining the 0 that Altitude
		// reports.
		if (Location.Length > 2) writer.WriteNumberValue(Altitude);
		writer.WriteEndArray();
		writer.WriteString("name", Name);
		writer.WriteString("network", Network);
		writer.WriteNumber(nameof(PGA_H), PGA_H);
		// A null vertical value leaves its key out entirely rather than writing a JSON null.
		if (PGA_V != null) writer.WriteNumber(nameof(PGA_V), PGA_V.Value);
		writer.WriteNumber(nameof(PGV_H), PGV_H);
		if (PGV_V != null) writer.WriteNumber(nameof(PGV_V), PGV_V.Value);
	}
}
