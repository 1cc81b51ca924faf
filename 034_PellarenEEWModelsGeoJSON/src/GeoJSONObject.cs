using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Models.GeoJSON {
	/// <summary>
	/// What every GeoJSON object has: an optional bounding box and the members this model does not
	/// name, kept as they were read.
	/// </summary>
	public abstract record GeoJSONObject([property: JsonPropertyName("bbox")] double[] BoundingBox) {
		[JsonExtensionData]
		public IDictionary<string, JsonElement> ExtensionData { get; set; }
	}
}
