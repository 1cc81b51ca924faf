using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using Pellaren.Common;
using Pellaren.EEW.NOAA.Model;

namespace Pellaren.EEW.NOAA;

/// <summary>
/// Polls the Atom feed of one tsunami warning centre, which holds the centre's latest bulletin,
/// and raises the tsunami event document (<see cref="tsunamiEvent"/>) of each bulletin not seen
/// before. A bulletin's event document, "{centre}TEX.xml", lies in the folder of the bulletin
/// that the feed entry links to. With history on, the first poll also reads the site's list of
/// recent events (the relative address on the base address), whose bulletin links are relative
/// to the base, and raises those of this centre.
/// </summary>
public class NOAAAtomWorker : HttpPollingWorker, ISourceWorker {
	public static readonly TimeSpan PollInterval = TimeSpan.FromMinutes(1);
	private static readonly XNamespace s_atom = "http://www.w3.org/2005/Atom";
	private static readonly XmlSerializer s_serializer = new(typeof(tsunamiEvent));

	private readonly Uri _feedUri;
	private readonly Uri _baseUri;
	private readonly Uri _eventListUri;
	private readonly string _centerId;
	private bool _getHistory;
	private readonly HashSet<Uri> _seen = [];

	public NOAAAtomWorker(Uri feedUri, Uri baseUri, Uri eventListUri, string centerId, bool getHistory) : base(PollInterval) {
		_feedUri = feedUri;
		_baseUri = baseUri;
		_eventListUri = new Uri(baseUri, eventListUri);
		_centerId = centerId;
		_getHistory = getHistory;
	}

	public string GetName([NotNull] ref CultureInfo? culture) => SharedResources.SourceName(ref culture);

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	protected override async Task PollAsync(HttpClient client, CancellationToken cancellationToken) {
		// The event list is read once; a failure is reported and not retried.
		if (_getHistory) {
			_getHistory = false;
			await ReadEventListAsync(client, cancellationToken).ConfigureAwait(false);
		}
		await ReadFeedAsync(client, cancellationToken).ConfigureAwait(false);
	}

	protected override void OnHeartbeat() => Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
	protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

	private async Task ReadFeedAsync(HttpClient client, CancellationToken cancellationToken) {
		var feed = XDocument.Parse(await client.GetStringAsync(_feedUri, cancellationToken).ConfigureAwait(false));
		foreach (var entry in feed.Root!.Elements(s_atom + "entry")) {
			// The alternate link is the bulletin's text, e.g. .../1/WEAK53/WEAK53.txt.
			var link = entry.Elements(s_atom + "link").FirstOrDefault(l => (string?)l.Attribute("rel") == "alternate");
			if (link?.Attribute("href") is { } href) {
				await RaiseAsync(client, new Uri(_feedUri, href.Value), cancellationToken).ConfigureAwait(false);
			}
		}
	}

	/// <summary>
	/// The list is JSON wrapped in parentheses, e.g. ({"items":[{"bulletins":[{"link":...},]},]}),
	/// with trailing commas; it holds the events of both centres.
	/// </summary>
	private async Task ReadEventListAsync(HttpClient client, CancellationToken cancellationToken) {
		var text = (await client.GetStringAsync(_eventListUri, cancellationToken).ConfigureAwait(false)).Trim().TrimEnd(';');
		if (text.StartsWith('(') && text.EndsWith(')')) text = text[1..^1];
		using var doc = JsonDocument.Parse(text, new JsonDocumentOptions { AllowTrailingCommas = true });
		var prefix = "/events/" + _centerId + "/";
		foreach (var item in doc.RootElement.GetProperty("items").EnumerateArray()) {
			foreach (var bulletin in item.GetProperty("bulletins").EnumerateArray()) {
				var link = bulletin.GetProperty("link").GetString();
				if (link is not null && link.StartsWith(prefix, StringComparison.Ordinal)) {
					await RaiseAsync(client, new Uri(_baseUri, link), cancellationToken).ConfigureAwait(false);
				}
			}
		}
	}

	private async Task RaiseAsync(HttpClient client, Uri bulletinUri, CancellationToken cancellationToken) {
		var uri = new Uri(bulletinUri, _centerId + "TEX.xml");
		if (_seen.Contains(uri)) return;
		var xml = await client.GetStringAsync(uri, cancellationToken).ConfigureAwait(false);
		var e = (tsunamiEvent)s_serializer.Deserialize(new StringReader(xml))!;
		_seen.Add(uri);
		Received?.Invoke(this, e);
	}
}
