using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

#nullable enable

namespace Pellaren.EEW.USGS.Model {
	/// <summary>
	/// An earthquake as the detail feed gives it: the summary's fields and its products, listed by
	/// product type, the preferred product of each type first.
	/// </summary>
	public record USGSEarthquakeDetail(float? Magnitude, string? Place, long Timestamp, long UpdatedTimestamp, int? TimeZoneOffset, Uri? Url, int? FeltReportCount, float? ComputedMaxDYFIIntensity, float? MaxEstInstMMI, string? AlertLevel, string? Status, int TsunamiFlag, int Significance, string? Network, string? Code, string? IDs, string? Sources, string? ProductTypes, int? StationCount, float? MinDistance, float? TravelTimeResidual, float? MaxAzimuthalGap, string? MagnitudeType, string? Type, string? Title, [property: JsonPropertyName("products")] IReadOnlyDictionary<string, IReadOnlyCollection<USGSEarthquakeProduct>>? Products) : USGSEarthquake(Magnitude, Place, Timestamp, UpdatedTimestamp, TimeZoneOffset, Url, FeltReportCount, ComputedMaxDYFIIntensity, MaxEstInstMMI, AlertLevel, Status, TsunamiFlag, Significance, Network, Code, IDs, Sources, ProductTypes, StationCount, MinDistance, TravelTimeResidual, MaxAzimuthalGap, MagnitudeType, Type, Title);
}
