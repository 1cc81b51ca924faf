using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.Common;

namespace Pellaren.EEW.BMKGOpenData;

/// <summary>
/// Polls BMKG's latest earthquake (autogempa.json) and the lists set by <see cref="SetDataUris"/>
/// (gempaterkini.json, gempadirasakan.json), and raises each earthquake not seen in the previous
/// poll, oldest first.
/// </summary>
public class BMKGOpenDataWorker : HttpPollingWorker, ISourceWorker {
	public static readonly TimeSpan PollInterval = TimeSpan.FromMinutes(1);

	private readonly Uri _uri;
	private IReadOnlyList<Uri> _dataUris = [];
	private HashSet<DateTimeOffset> _seen = [];

	public BMKGOpenDataWorker(Uri uri) : base(PollInterval) {
		_uri = uri;
	}

	/// <summary>
	/// The lists polled besides the latest earthquake; may be empty.
	/// </summary>
	public void SetDataUris(List<Uri> uris) => _dataUris = [.. uris];

	public string GetName([NotNull] ref CultureInfo? engineCulture) => SharedResources.SourceName(ref engineCulture);

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	protected override async Task PollAsync(HttpClient client, CancellationToken cancellationToken) {
		// An earthquake is known by its origin time; of the documents that list it, the first record
		// with felt intensities is kept (gempaterkini.json writes none), else the first.
		var earthquakes = new Dictionary<DateTimeOffset, BMKGEarthquake>();
		foreach (var uri in _dataUris.Prepend(_uri)) {
			using var stream = await client.GetStreamAsync(uri, cancellationToken).ConfigureAwait(false);
			var feed = await JsonSerializer.DeserializeAsync(stream, SerializerContext.Default.BMKGFeed, cancellationToken).ConfigureAwait(false)
				?? throw new JsonException("Null feed.");
			foreach (var earthquake in feed.Body.Earthquakes)
				if (!earthquakes.TryGetValue(earthquake.DateTime, out var known) || known.Intensity is null && earthquake.Intensity is not null)
					earthquakes[earthquake.DateTime] = earthquake;
		}
		Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
		foreach (var earthquake in earthquakes.Values.Where(e => !_seen.Contains(e.DateTime)).OrderBy(e => e.DateTime))
			Received?.Invoke(this, earthquake);
		_seen = [.. earthquakes.Keys];
	}

	protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);
}
