/*
 * Receives EMSC real-time messages over the WebSocket base class. Each message stream is
 * deserialized into an EMSCRealTimeAction and raised through Received. Heartbeats and errors from
 * the base class are forwarded as events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.Common;

namespace Pellaren.EEW.EMSC;

public class EMSCRealTimeWorker : WebSocketWorker, ISourceWorker {
	public EMSCRealTimeWorker(Uri uri) : base(uri) { }

	public string GetName([NotNull] ref CultureInfo? engineCulture) => SharedResources.SourceName(ref engineCulture);

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	protected override async Task Handle(Stream stream, CancellationToken cancellationToken) {
		try {
			var action = await JsonSerializer.DeserializeAsync(stream, SerializerContext.Default.EMSCRealTimeAction, cancellationToken).ConfigureAwait(false)
				?? throw new JsonException("Null action.");
			Received?.Invoke(this, action);
		}
		catch (JsonException e) {
			// Only JSON errors are caught here: a malformed or null message is reported and
			// skipped, while other exceptions leave Handle.
			ErrorEmitted?.Invoke(this, e);
		}
	}

	protected override void OnHeartbeat() => Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
	protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

	/// <summary>
	/// The explicit implementation maps the interface's RunAsync onto the base class's loop.
	/// </summary>
	Task ISourceWorker.RunAsync(CancellationToken cancellationToken) => base.RunAsync(cancellationToken);
}
