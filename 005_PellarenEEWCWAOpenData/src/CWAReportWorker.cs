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
using Pellaren.Common;
using Pellaren.EEW.CWAOpenData.Model;

namespace Pellaren.EEW.CWAOpenData;

/// <summary>
/// Polls one datastore of CWA Open Data (E-A0014-001 tsunami reports, E-A0015-001 and
/// E-A0016-001 earthquake reports) with the user's key in the Authorization header, asking for
/// the reports of the last <c>windowMinutes</c> (timeFrom, Taiwan time), and raises each report
/// of type <typeparamref name="T"/> not seen in the previous poll, oldest first. A report that
/// gives no valid time is given one <c>expiryMinutes</c> after its issue time, or after its
/// origin time when it gives no issue time; until then it is current.
/// </summary>
public class CWAReportWorker<T> : HttpPollingWorker, ISourceWorker where T : CWAReport {
	public static readonly TimeSpan PollInterval = TimeSpan.FromMinutes(1);

	private readonly Uri _uri;
	private readonly string _bearerToken;
	private readonly TimeSpan _expiry;
	private readonly TimeSpan _window;
	private HashSet<string> _seen = [];

	public CWAReportWorker(Uri uri, string bearerToken, int expiryMinutes, int windowMinutes) : base(PollInterval) {
		_uri = uri;
		_bearerToken = bearerToken;
		_expiry = TimeSpan.FromMinutes(expiryMinutes);
		_window = TimeSpan.FromMinutes(windowMinutes);
	}

	public string GetName([NotNull] ref CultureInfo? culture) => SharedResources.SourceName(typeof(T).Name, ref culture);

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	protected override HttpClient CreateClient() {
		var client = base.CreateClient();
		client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", _bearerToken);
		return client;
	}

	protected override async Task PollAsync(HttpClient client, CancellationToken cancellationToken) {
		var from = (DateTimeOffset.UtcNow - _window).ToOffset(Local.TimeZoneOffset).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
		using var stream = await client.GetStreamAsync(new Uri(_uri, "?timeFrom=" + from), cancellationToken).ConfigureAwait(false);
		var result = await JsonSerializer.DeserializeAsync(stream, SerializerContext.Default.CWAResult, cancellationToken).ConfigureAwait(false)
			?? throw new JsonException("Null result.");
		if (result.Success != "true") throw new InvalidDataException("Unsuccessful response.");
		IEnumerable<CWAReport> reports = [.. result.Records.Earthquakes ?? [], .. result.Records.Tsunami ?? []];
		var seen = new HashSet<string>();
		foreach (var report in reports.OfType<T>().OrderBy(TimeOf)) {
			// A report is known by its whole text, so a corrected report counts as new.
			var key = JsonSerializer.Serialize(report, SerializerContext.Default.GetTypeInfo(typeof(T))!);
			if (!seen.Add(key) || _seen.Contains(key)) continue;
			Received?.Invoke(this, report.ValidTime is null ? report with { ValidTime = new(TimeOf(report) + _expiry) } : report);
		}
		_seen = seen;
	}

	protected override void OnHeartbeat() => Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
	protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

	private static DateTimeOffset TimeOf(CWAReport report) => report.IssueTime != default ? report.IssueTime : report switch {
		Earthquake e => e.EarthquakeInfo.OriginTime,
		Tsunami t => t.EarthquakeInfo.OriginTime,
		_ => default,
	};
}
