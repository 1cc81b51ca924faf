/*
 * Extends the earthquake record with a DetailUrl read from the JSON key "detail". All other
 * fields, and their JSON names, are forwarded unchanged to the base record's constructor.
 */
using System;
using System.Text.Json.Serialization;

#nullable enable

namespace Pellaren.EEW.USGS.Model {
	public record USGSEarthquakeSummary(float? Magnitude, string? Place, long Timestamp, long UpdatedTimestamp, int? TimeZoneOffset, Uri? Url, Uri? DetailUrl, int? FeltReportCount, float? ComputedMaxDYFIIntensity, float? MaxEstInstMMI, string? AlertLevel, string? Status, int TsunamiFlag, int Significance, string? Network, string? Code, string? IDs, string? Sources, string? ProductTypes, int? StationCount, float? MinDistance, float? TravelTimeResidual, float? MaxAzimuthalGap, string? MagnitudeType, string? Type, string? Title) : USGSEarthquake(Magnitude, Place, Timestamp, UpdatedTimestamp, TimeZoneOffset, Url, FeltReportCount, ComputedMaxDYFIIntensity, MaxEstInstMMI, AlertLevel, Status, TsunamiFlag, Significance, Network, Code, IDs, Sources, ProductTypes, StationCount, MinDistance, TravelTimeResidual, MaxAzimuthalGap, MagnitudeType, Type, Title) {
		/// <summary>
		/// The property is declared explicitly so the attribute can give it its JSON key. The
		/// primary constructor parameter of the same name initializes it, which lets the
		/// deserializer fill "detail" through the constructor.
		/// </summary>
		[property: JsonPropertyName("detail")]
		public Uri? DetailUrl { get; init; } = DetailUrl;
	}
}
