using Pellaren.EEW.Models.GeoJSON;
using System.Text.Json.Serialization;

#nullable enable

namespace Pellaren.EEW.USGS.Model {
	/// <summary>
	/// A summary feed: its metadata and one feature per earthquake.
	/// </summary>
	public record USGSEarthquakes(
		[property: JsonPropertyName("metadata")]
		USGSGeoJSONMetadata Metadata,
		Feature<USGSEarthquakeSummary>[] Features,
		double[] BoundingBox
	) : FeatureCollection<USGSEarthquakeSummary>(Features, BoundingBox);
}
