/*
 * Describes one earthquake event as an immutable record that System.Text.Json can read and write.
 * Each constructor parameter becomes a property, and its attribute ties that property to a short
 * JSON key such as "mag" or "sig".
 */
using System;
using System.Text.Json.Serialization;

#nullable enable

namespace Pellaren.EEW.USGS.Model {
	/// <summary>
	/// Positional parameters become init-only properties, and the property-targeted attributes
	/// rename them in JSON. Nullable and reference fields become null when their key is missing or
	/// null. Timestamp, UpdatedTimestamp, TsunamiFlag and Significance are non-nullable, so a
	/// missing key leaves them at 0 during constructor-based deserialization.
	/// </summary>
	public record USGSEarthquake(
		[property: JsonPropertyName("mag")]
		float? Magnitude,
		[property: JsonPropertyName("place")]
		string? Place,
		[property: JsonPropertyName("time")]
		long Timestamp,
		[property: JsonPropertyName("updated")]
		long UpdatedTimestamp,
		[property: JsonPropertyName("tz")]
		int? TimeZoneOffset,
		[property: JsonPropertyName("url")]
		Uri? Url,
		[property: JsonPropertyName("felt")]
		int? FeltReportCount,
		[property: JsonPropertyName("cdi")]
		float? ComputedMaxDYFIIntensity,
		[property: JsonPropertyName("mmi")]
		float? MaxEstInstMMI,
		[property: JsonPropertyName("alert")]
		string? AlertLevel,
		[property: JsonPropertyName("status")]
		string? Status,
		[property: JsonPropertyName("tsunami")]
		int TsunamiFlag,
		[property: JsonPropertyName("sig")]
		int Significance,
		[property: JsonPropertyName("net")]
		string? Network,
		[property: JsonPropertyName("code")]
		string? Code,
		[property: JsonPropertyName("ids")]
		string? IDs,
		[property: JsonPropertyName("sources")]
		string? Sources,
		[property: JsonPropertyName("types")]
		string? ProductTypes,
		[property: JsonPropertyName("nst")]
		int? StationCount,
		[property: JsonPropertyName("dmin")]
		float? MinDistance,
		[property: JsonPropertyName("rms")]
		float? TravelTimeResidual,
		[property: JsonPropertyName("gap")]
		float? MaxAzimuthalGap,
		[property: JsonPropertyName("magType")]
		string? MagnitudeType,
		[property: JsonPropertyName("type")]
		string? Type,
		[property: JsonPropertyName("title")]
		string? Title
	);
}
