using Pellaren.EEW.Models.GeoJSON;
using System.Text.Json.Serialization;

#nullable enable

namespace Pellaren.EEW.USGS.Model {
	/// <summary>
	/// A ShakeMap contour file (such as download/cont_mmi.json): one multi-line per contour level,
	/// and the event it belongs to.
	/// </summary>
	public record USGSContours(
		[property: JsonPropertyName("metadata")]
		USGSContoursMetadata Metadata,
		Feature<USGSContourProperties>[] Features,
		double[] BoundingBox
	) : FeatureCollection<USGSContourProperties>(Features, BoundingBox) {
		/// <summary>
		/// The file's path within its product, as the worker fetched it; null when unknown.
		/// </summary>
		[JsonIgnore]
		public string? Name { get; init; }
	}

	public record USGSContoursMetadata(
		[property: JsonPropertyName("eventid")]
		string EventId,
		[property: JsonPropertyName("longitude")]
		double Longitude,
		[property: JsonPropertyName("latitude")]
		double Latitude
	);

	/// <summary>
	/// A contour level: its value in its units ("mmi", "pctg" for %g, "cms" for cm/s) and the
	/// line weight ShakeMap draws it with.
	/// </summary>
	public record USGSContourProperties(
		[property: JsonPropertyName("value")]
		double Value,
		[property: JsonPropertyName("units")]
		string? Units,
		[property: JsonPropertyName("weight")]
		float Weight
	);
}
