using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.Common;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx;

/// <summary>
/// The Wolfx feed of all its early warnings (all_eew). Each WebSocket message is one JSON object
/// whose member "type" names its kind and thereby its model: "sc_eew", "fj_eew", "cenc_eew",
/// "cwa_eew" and "jma_eew" are warnings, "cenc_eqlist" the list of CENC's latest earthquakes;
/// "heartbeat" and kinds read by no model are dropped. A model whose type passes the filter is
/// raised; of a list, its newest earthquake.
/// </summary>
public class WolfxWorker : WebSocketWorker, ISourceWorker {
	private HashSet<Type> _filter = [];

	public WolfxWorker(Uri uri) : base(uri) { }

	/// <summary>
	/// Whether the filter lists the model types to pass (true) or those to drop (false, the
	/// default, so that with no filter every kind passes).
	/// </summary>
	public bool IsFilterWhitelist { get; set; }

	public void SetFilter(IEnumerable<Type> filter) => _filter = [.. filter];

	public string GetName([NotNull] ref CultureInfo? engineCulture) {
		using var lr = new LocalizedResource("", ref engineCulture);
		return lr.RootMessageStringSet.GetStringRequired("SourceName");
	}

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	protected override async Task Handle(Stream stream, CancellationToken cancellationToken) {
		try {
			using var doc = await JsonDocument.ParseAsync(stream, default, cancellationToken).ConfigureAwait(true);
			var root = doc.RootElement;
			if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("type", out var type))
				throw new JsonException("A message without a type.");
			object? model = type.GetString() switch {
				"sc_eew" => root.Deserialize(SerializerContext.Default.SichuanEEW),
				"fj_eew" => root.Deserialize(SerializerContext.Default.FujianEEW),
				"cenc_eew" => root.Deserialize(SerializerContext.Default.CENCEEW),
				"cwa_eew" => root.Deserialize(SerializerContext.Default.CWAEEW),
				"jma_eew" => root.Deserialize(SerializerContext.Default.JMAEEW),
				"cenc_eqlist" => WolfxEarthquakeList<CENCEarthquake>.Read(root, SerializerContext.Default.CENCEarthquake),
				_ => null,
			};
			if (model is null || _filter.Contains(model.GetType()) != IsFilterWhitelist) return;
			if (model is WolfxEarthquakeList<CENCEarthquake> list) {
				if (list.Earthquakes.Count == 0) return;
				model = list.Earthquakes[0];
			}
			Received?.Invoke(this, model);
		}
		catch (Exception e) when (e is JsonException or FormatException) {
			ErrorEmitted?.Invoke(this, e);
		}
	}

	protected override void OnHeartbeat() => Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
	protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

	Task ISourceWorker.RunAsync(CancellationToken cancellationToken) => base.RunAsync(cancellationToken);
}
