using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.Common;

namespace Pellaren.EEW.FANStudio;

/// <summary>
/// The FAN Studio feed of all its sources. Each WebSocket message is one JSON object that names
/// its source by key and carries that source's event data, in the model's camel-case names:
/// <c>{"source":"cea","data":{"id":"…","updates":2,"shockTime":"2026-12-14T10:15:00",…}}</c>.
/// A message whose key passes the filter and has a model here is raised as that model; the rest
/// (messages without a source, sources read by no model) are dropped.
/// </summary>
public class FANStudioAllWorker : WebSocketWorker, ISourceWorker {
	private static readonly Dictionary<string, JsonTypeInfo> s_models = new() {
		["bcsf"] = SerializerContext.Default.BCSFEarthquake,
		["beijing"] = SerializerContext.Default.BeijingEarthquake,
		["cea"] = SerializerContext.Default.CEAEEW,
		["cea-pr"] = SerializerContext.Default.CEAEEW,
		["cenc"] = SerializerContext.Default.CENCEarthquake,
		["cwa-eew"] = SerializerContext.Default.CWAEEW,
		["emsc"] = SerializerContext.Default.EMSCEarthquake,
		["fssn"] = SerializerContext.Default.FSSNEarthquake,
		["fujian"] = SerializerContext.Default.FujianEEW,
		["gfz"] = SerializerContext.Default.GFZEarthquake,
		["guangxi"] = SerializerContext.Default.GuangxiEarthquake,
		["hko"] = SerializerContext.Default.HKOEarthquake,
		["icl"] = SerializerContext.Default.ICLEEW,
		["kma"] = SerializerContext.Default.KMAEarthquake,
		["ningxia"] = SerializerContext.Default.NingxiaEarthquake,
		["sa"] = SerializerContext.Default.ShakeAlertEEW,
		["shanxi"] = SerializerContext.Default.ShanxiEarthquake,
		["sichuan"] = SerializerContext.Default.SichuanEEW,
		["usp"] = SerializerContext.Default.USPEarthquake,
	};

	private HashSet<string> _filter = [];

	public FANStudioAllWorker(Uri uri) : base(uri) { }

	/// <summary>
	/// Whether the filter lists the source keys to pass (true) or those to drop (false, the
	/// default, so that with no filter every source passes).
	/// </summary>
	public bool IsFilterWhitelist { get; set; }

	public void SetFilter(IEnumerable<string> filter) => _filter = [.. filter];

	public string GetName([NotNull] ref CultureInfo? engineCulture) => SharedResources.SourceName("All", ref engineCulture);

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	protected override async Task Handle(Stream stream, CancellationToken cancellationToken) {
		try {
			var msg = await JsonSerializer.DeserializeAsync(stream, SerializerContext.Default.Envelope, cancellationToken).ConfigureAwait(true)
				?? throw new JsonException("Null message.");
			if (msg.Source is null || _filter.Contains(msg.Source) != IsFilterWhitelist) return;
			if (!s_models.TryGetValue(msg.Source, out var typeInfo)) return;
			if (msg.Data.ValueKind != JsonValueKind.Object) throw new JsonException($"No event data from \"{msg.Source}\".");
			Received?.Invoke(this, msg.Data.Deserialize(typeInfo)!);
		}
		catch (JsonException e) {
			ErrorEmitted?.Invoke(this, e);
		}
	}

	protected override void OnHeartbeat() => Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
	protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

	Task ISourceWorker.RunAsync(CancellationToken cancellationToken) => base.RunAsync(cancellationToken);

	internal sealed record class Envelope(string? Source, JsonElement Data);
}
