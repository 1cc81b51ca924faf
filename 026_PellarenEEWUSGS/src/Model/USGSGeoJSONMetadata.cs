using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.USGS.Model
{
	/// <summary>
	/// Represents the metadata of a USGS GeoJSON feed response.
	/// </summary>
	public record USGSGeoJSONMetadata
	{
		/// <summary>
		/// Creates an instance of the <see cref="USGSGeoJSONMetadata" /> record.
		/// </summary>
		/// <param name="GeneratedTimestamp">The timestamp of the response, in milliseconds since Unix epoch.</param>
		/// <param name="Uri">The URI of the response.</param>
		/// <param name="Title">The title of the response.</param>
		/// <param name="Status">The status code of the response.</param>
		/// <param name="API">The API version of the response.</param>
		/// <param name="Count">The count of the elements in the response.</param>
		public USGSGeoJSONMetadata(long GeneratedTimestamp, Uri Uri, string Title, int Status, string API, int Count)
		{
			// System.Text.Json deserializes through this constructor. It binds each parameter to
			// the property of the same name, ignoring case, and that property's JsonPropertyName
			// supplies the JSON key. Renaming a parameter breaks deserialization. Because the
			// parameters shadow the properties, the "this." qualifier is required here. Without
			// it, each line assigns the parameter to itself.
			this.GeneratedTimestamp = GeneratedTimestamp;
			this.Uri = Uri;
			this.Title = Title;
			this.Status = Status;
			this.API = API;
			this.Count = Count;
		}
		/// <summary>
		/// The timestamp of the response, in milliseconds since Unix epoch.
		/// </summary>
		[JsonPropertyName("generated")]
		public long GeneratedTimestamp { get; init; }
		/// <summary>
		/// The URI of the response.
		/// </summary>
		[JsonPropertyName("uri")]
		public Uri Uri { get; init; }
		/// <summary>
		/// The title of the response.
		/// </summary>
		[JsonPropertyName("title")]
		public string Title { get; init; }
		/// <summary>
		/// The status code of the response.
		/// </summary>
		[JsonPropertyName("status")]
		public int Status { get; init; }
		/// <summary>
		/// The API version of the response.
		/// </summary>
		[JsonPropertyName("api")]
		public string API { get; init; }
		/// <summary>
		/// The count of the elements in the response.
		/// </summary>
		[JsonPropertyName("count")]
		public int Count { get; init; }
	}
}
