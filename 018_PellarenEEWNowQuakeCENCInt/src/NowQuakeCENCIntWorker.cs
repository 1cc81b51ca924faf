/*
 * Reads messages from a WebSocket connection, deserializes each stream into a WsMessage and raises
 * Received. JSON failures and connection errors go to ErrorEmitted, and base-class heartbeats are
 * forwarded as the shared Heartbeat instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.Common;

namespace Pellaren.EEW.NowQuakeCENCInt;

public class NowQuakeCENCIntWorker : WebSocketWorker, ISourceWorker {
	public NowQuakeCENCIntWorker(Uri uri) : base(uri) { }

	public string GetName([NotNull] ref CultureInfo? engineCulture) => SharedResources.SourceName(ref engineCulture);

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	protected override async Task Handle(Stream stream, CancellationToken cancellationToken) {
		try {
			// A null result is turned into a JsonException, so it reaches ErrorEmitted the same
			// way as a parse error.
			Model.WsMessage msg = await JsonSerializer.DeserializeAsync(stream, SerializerContext.Default.WsMessage, cancellationToken).ConfigureAwait(true)
				?? throw new JsonException("Null event.");
			Received?.Invoke(this, msg);
		}
		catch (JsonException e) {
			ErrorEmitted?.Invoke(this, e);
		}
	}

	protected override void OnHeartbeat() => Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
	protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

	Task ISourceWorker.RunAsync(CancellationToken cancellationToken) => base.RunAsync(cancellationToken);
}
