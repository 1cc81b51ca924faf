using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Pellaren.Common;
using QuakeML;

namespace Pellaren.EEW.USGS;

/// <summary>
/// Polls a USGS feed: the worker's base address joined with the feed set by
/// <see cref="SetFeedRelativeUri(Uri)"/>, once a minute and at once when the feed changes. Each
/// poll raises what was not raised in the poll before.
/// </summary>
public abstract class USGSWorker : HttpPollingWorker, ISourceWorker {
	public static readonly TimeSpan PollInterval = TimeSpan.FromMinutes(1);

	private static readonly XmlSerializer s_quakeMLSerializer = new(typeof(Quakeml));

	private readonly Uri _baseUri;
	private Uri _feedUri;
	private readonly SemaphoreSlim _feedChanged = new(0, 1);
	private readonly HashSet<string> _known = [];
	private readonly HashSet<string> _listed = [];

	protected USGSWorker(Uri baseUri) : base(PollInterval) {
		_baseUri = _feedUri = baseUri;
	}

	/// <summary>
	/// Sets the feed, such as "/earthquakes/feed/v1.0/summary/significant_week.geojson"; a
	/// running worker polls it at once.
	/// </summary>
	public void SetFeedRelativeUri(Uri relativeUri) {
		_feedUri = new(_baseUri, relativeUri);
		if (_feedChanged.CurrentCount == 0) {
			try {
				_feedChanged.Release();
			}
			catch (SemaphoreFullException) { }
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetName([NotNull] ref CultureInfo? engineCulture) {
		using var lr = new LocalizedResource("", ref engineCulture);
		return lr.RootMessageStringSet.GetStringRequired("SourceName");
	}

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	protected override async Task PollAsync(HttpClient client, CancellationToken cancellationToken) {
		// This poll reads the feed as it is set now, so a change made before it needs no
		// further poll.
		_feedChanged.Wait(0);
		_listed.Clear();
		await PollAsync(client, _feedUri, cancellationToken).ConfigureAwait(false);
		// What left the feed is forgotten.
		_known.IntersectWith(_listed);
	}

	protected override Task WaitAsync(TimeSpan interval, CancellationToken cancellationToken) => _feedChanged.WaitAsync(interval, cancellationToken);
	protected override void OnHeartbeat() => Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
	protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

	/// <summary>
	/// Reads the feed once and raises what is new in it.
	/// </summary>
	protected abstract Task PollAsync(HttpClient client, Uri feedUri, CancellationToken cancellationToken);

	/// <summary>
	/// Whether an item of the feed (by a key that changes with each of its updates) was handled
	/// in an earlier poll; the poll marks it handled with <see cref="MarkKnown(string)"/>.
	/// </summary>
	protected bool IsKnown(string key) {
		_listed.Add(key);
		return _known.Contains(key);
	}

	protected void MarkKnown(string key) => _known.Add(key);

	protected void Raise(object model) => Received?.Invoke(this, model);

	protected static async Task<Event[]> GetQuakeMLEventsAsync(HttpClient client, Uri uri, CancellationToken cancellationToken) {
		using var stream = new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken).ConfigureAwait(false));
		return ((Quakeml?)s_quakeMLSerializer.Deserialize(stream))?.eventParameters?.@event ?? [];
	}
}
