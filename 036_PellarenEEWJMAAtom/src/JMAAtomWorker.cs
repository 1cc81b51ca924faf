using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using Pellaren.Common;
using Pellaren.EEW.JMAAtom.Model;

namespace Pellaren.EEW.JMAAtom {
	/// <summary>
	/// Polls a JMA Atom feed (such as the earthquake and volcano feed eqvol.xml) and receives the JMA
	/// XML report of each new entry as a <see cref="JMAReport"/>. Entries are chosen by their title,
	/// the report type (e.g. "震源・震度に関する情報").
	/// </summary>
	public class JMAAtomWorker : HttpPollingWorker, ISourceWorker {
		private static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";
		private static readonly XmlSerializer s_serializer = new(typeof(JMAReport));
		/// <summary>
		/// JMA rewrites the feed about once a minute.
		/// </summary>
		private static readonly TimeSpan PollInterval = TimeSpan.FromMinutes(1);

		private readonly Uri _uri;
		private IReadOnlySet<string> _filter = new HashSet<string>();
		/// <summary>
		/// The entries of the feed already handled; entries that left the feed are forgotten.
		/// </summary>
		private readonly HashSet<string> _seen = [];

		public JMAAtomWorker(Uri uri) : base(PollInterval) {
			_uri = uri;
		}

		/// <summary>
		/// Whether the filter lists the report types to receive (true) or those to skip (false).
		/// </summary>
		public bool IsFilterWhitelist { get; set; }

		/// <summary>
		/// Sets the report types (the feed entries' titles) of the filter.
		/// </summary>
		public void SetFilter(IEnumerable<string> titles) => _filter = titles.ToHashSet();

		public string GetName([NotNull] ref CultureInfo? culture) => SharedResources.SourceName(ref culture);

		public event Handler<object>? Received;
		public event Handler<Heartbeat>? Heartbeat;
		public event Handler<Exception>? ErrorEmitted;

		protected override void OnHeartbeat() => Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
		protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

		protected override async Task PollAsync(HttpClient client, CancellationToken cancellationToken) {
			XDocument feed;
			using (var stream = await client.GetStreamAsync(_uri, cancellationToken).ConfigureAwait(false))
				feed = await XDocument.LoadAsync(stream, LoadOptions.None, cancellationToken).ConfigureAwait(false);
			var entries = feed.Root!.Elements(Atom + "entry").Select(e => (
				Id: (string)e.Element(Atom + "id")!,
				Title: (string?)e.Element(Atom + "title"),
				Link: (string?)e.Element(Atom + "link")?.Attribute("href")
			)).ToList();
			_seen.IntersectWith(entries.Select(e => e.Id));
			// The feed lists the newest entry first; reports are received oldest first.
			for (var i = entries.Count - 1; i >= 0; i--) {
				var (id, title, link) = entries[i];
				if (_seen.Contains(id)) continue;
				if (title != null && _filter.Contains(title) == IsFilterWhitelist && link != null) {
					// A report that cannot be read stays unhandled, so the next poll tries it again.
					try {
						Received?.Invoke(this, await GetReportAsync(client, new Uri(_uri, link), cancellationToken).ConfigureAwait(false));
					}
					catch (Exception e) when (!cancellationToken.IsCancellationRequested) {
						ErrorEmitted?.Invoke(this, e);
						continue;
					}
				}
				_seen.Add(id);
			}
		}

		private static async Task<JMAReport> GetReportAsync(HttpClient client, Uri uri, CancellationToken cancellationToken) {
			using var stream = await client.GetStreamAsync(uri, cancellationToken).ConfigureAwait(false);
			return (JMAReport?)s_serializer.Deserialize(stream) ?? throw new InvalidOperationException("Empty report.");
		}
	}
}
