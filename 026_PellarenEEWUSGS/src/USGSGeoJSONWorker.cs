using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.EEW.USGS.Model;

namespace Pellaren.EEW.USGS;

/// <summary>
/// Polls a GeoJSON summary feed (such as summary/significant_week.geojson). For each new or
/// updated earthquake it reads the detail, and fetches the product files the filter names: QuakeML
/// (such as origin/quakeml.xml) is raised as its events, anything else is read as ShakeMap
/// contours (such as shakemap/download/cont_mmi.json). Each file is fetched once.
/// </summary>
public class USGSGeoJSONWorker : USGSWorker {
	private Dictionary<string, IEnumerable<string>> _filter = [];
	private readonly HashSet<Uri> _fetched = [];

	public USGSGeoJSONWorker(Uri baseUri) : base(baseUri) { }

	/// <summary>
	/// The product files to fetch: the file paths by product type ("shakemap" to
	/// ["download/cont_mmi.json"]); of each type only the preferred product is read.
	/// </summary>
	public void SetFilter(Dictionary<string, IEnumerable<string>> filter) => _filter = filter;

	protected override async Task PollAsync(HttpClient client, Uri feedUri, CancellationToken cancellationToken) {
		var feed = await GetJsonAsync(client, feedUri, SerializerContext.Default.USGSEarthquakes, cancellationToken).ConfigureAwait(false);
		var filter = _filter;
		foreach (var earthquake in feed.Features) {
			var key = $"{earthquake.Id} {earthquake.Properties.UpdatedTimestamp}";
			if (IsKnown(key)) continue;
			if (filter.Count > 0 && earthquake.Properties.DetailUrl is Uri detailUrl) {
				var detail = await GetJsonAsync(client, detailUrl, SerializerContext.Default.FeatureUSGSEarthquakeDetail, cancellationToken).ConfigureAwait(false);
				foreach (var (type, names) in filter) {
					if (detail.Properties.Products?.GetValueOrDefault(type)?.FirstOrDefault()?.Contents is not { } contents) continue;
					foreach (var name in names) {
						if (!contents.TryGetValue(name, out var content) || _fetched.Contains(content.Url)) continue;
						await RaiseContentAsync(client, name, content, cancellationToken).ConfigureAwait(false);
						_fetched.Add(content.Url);
					}
				}
			}
			MarkKnown(key);
		}
	}

	private async Task RaiseContentAsync(HttpClient client, string name, USGSEarthquakeProductContent content, CancellationToken cancellationToken) {
		if (content.ContentType?.Contains("xml", StringComparison.OrdinalIgnoreCase) == true) {
			foreach (var e in await GetQuakeMLEventsAsync(client, content.Url, cancellationToken).ConfigureAwait(false))
				Raise(e);
			return;
		}
		var contours = await GetJsonAsync(client, content.Url, SerializerContext.Default.USGSContours, cancellationToken).ConfigureAwait(false);
		Raise(contours with { Name = name });
	}

	private static async Task<T> GetJsonAsync<T>(HttpClient client, Uri uri, JsonTypeInfo<T> typeInfo, CancellationToken cancellationToken) {
		using var stream = await client.GetStreamAsync(uri, cancellationToken).ConfigureAwait(false);
		return await JsonSerializer.DeserializeAsync(stream, typeInfo, cancellationToken).ConfigureAwait(false)
			?? throw new JsonException($"Null document at {uri}.");
	}
}
