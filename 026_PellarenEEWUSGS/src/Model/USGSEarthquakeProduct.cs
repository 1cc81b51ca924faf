using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

#nullable enable

namespace Pellaren.EEW.USGS.Model {
	/// <summary>
	/// One product of an earthquake (an origin, a ShakeMap...): its files, by their path within the
	/// product, such as "quakeml.xml" or "download/cont_mmi.json".
	/// </summary>
	public record USGSEarthquakeProduct(
		[property: JsonPropertyName("contents")]
		IReadOnlyDictionary<string, USGSEarthquakeProductContent>? Contents
	);

	/// <summary>
	/// A file of a product.
	/// </summary>
	public record USGSEarthquakeProductContent(
		[property: JsonPropertyName("contentType")]
		string? ContentType,
		[property: JsonPropertyName("url")]
		Uri Url
	);
}
