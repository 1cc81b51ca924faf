using System.Net.Http;

namespace Pellaren.EEW {
	/// <summary>
	/// Polls a web source until cancelled. Each poll gets a client that sends the shared
	/// User-Agent; a poll that ends well counts as a heartbeat, and a failed one is reported and
	/// tried again at the next poll.
	/// </summary>
	public abstract class HttpPollingWorker(TimeSpan pollInterval) {
		protected abstract Task PollAsync(HttpClient client, CancellationToken cancellationToken);
		protected virtual void OnHeartbeat() { }
		protected virtual void OnError(Exception e) { }

		protected virtual HttpClient CreateClient() {
			var client = new HttpClient();
			client.DefaultRequestHeaders.UserAgent.ParseAdd(SharedSettings.UserAgent);
			return client;
		}

		/// <summary>
		/// Waits until the next poll; a subclass may end the wait early.
		/// </summary>
		protected virtual Task WaitAsync(TimeSpan interval, CancellationToken cancellationToken) => Task.Delay(interval, cancellationToken);

		public async Task RunAsync(CancellationToken cancellationToken) {
			using var client = CreateClient();
			while (true) {
				try {
					await PollAsync(client, cancellationToken).ConfigureAwait(false);
					OnHeartbeat();
				}
				catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested) {
					return;
				}
				catch (Exception e) {
					OnError(e);
				}
				try {
					await WaitAsync(pollInterval, cancellationToken).ConfigureAwait(false);
				}
				catch (OperationCanceledException) {
					return;
				}
			}
		}
	}
}
