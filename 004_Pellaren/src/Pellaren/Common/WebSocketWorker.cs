using System.Net.WebSockets;

namespace Pellaren.Common {
	/// <summary>
	/// Keeps a WebSocket connection to one address: each message is handed to Handle as a stream,
	/// a connection and each message count as a heartbeat, and a dropped or failed connection is
	/// reported and opened again after <see cref="ReconnectDelay"/>, until cancelled.
	/// </summary>
	public abstract class WebSocketWorker {
		public static readonly TimeSpan ReconnectDelay = TimeSpan.FromSeconds(5);

		private readonly Uri _uri;

		protected WebSocketWorker(Uri uri) {
			_uri = uri;
		}

		protected abstract Task Handle(Stream stream, CancellationToken cancellationToken);
		protected virtual void OnHeartbeat() { }
		protected virtual void OnError(Exception e) { }

		public async Task RunAsync(CancellationToken cancellationToken) {
			while (!cancellationToken.IsCancellationRequested) {
				try {
					using var socket = new ClientWebSocket();
					await socket.ConnectAsync(_uri, cancellationToken).ConfigureAwait(false);
					OnHeartbeat();
					await ReceiveAsync(socket, cancellationToken).ConfigureAwait(false);
					throw new WebSocketException(WebSocketError.ConnectionClosedPrematurely, "The server closed the connection.");
				}
				catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested) {
					return;
				}
				catch (Exception e) {
					OnError(e);
				}
				try {
					await Task.Delay(ReconnectDelay, cancellationToken).ConfigureAwait(false);
				}
				catch (OperationCanceledException) {
					return;
				}
			}
		}

		private async Task ReceiveAsync(ClientWebSocket socket, CancellationToken cancellationToken) {
			var buffer = new byte[8192];
			using var message = new MemoryStream();
			while (true) {
				var result = await socket.ReceiveAsync(buffer, cancellationToken).ConfigureAwait(false);
				if (result.MessageType == WebSocketMessageType.Close) return;
				message.Write(buffer, 0, result.Count);
				if (!result.EndOfMessage) continue;
				message.Position = 0;
				OnHeartbeat();
				await Handle(message, cancellationToken).ConfigureAwait(false);
				message.SetLength(0);
			}
		}
	}
}
