using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.Common;

namespace Pellaren.EEW.UpdateChecker;

/// <summary>
/// Asks the update endpoint for the newest version of the app on a platform, at start and then
/// every <see cref="CheckInterval"/>, and raises it as a <see cref="VersionInfo"/> when it is newer
/// than the running version, else a <see cref="NullVersionInfo"/>.
/// </summary>
/// <param name="version">The running version ("1.2.0"); one that does not parse counts as older than any.</param>
/// <param name="platform">The platform name the endpoint knows ("android").</param>
public class UpdateCheckerWorker(string version, string platform) : HttpPollingWorker(CheckInterval), ISourceWorker {
	/// <summary>
	/// No address of the app's update service is known: this placeholder stands for it, as
	/// gateway.example stands for its access check.
	/// </summary>
	public static readonly Uri Endpoint = new("https://update.example/");
	public static readonly TimeSpan CheckInterval = TimeSpan.FromHours(6);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public string GetName([NotNull] ref CultureInfo? engineCulture) {
		using var lr = new LocalizedResource("", ref engineCulture);
		return lr.RootMessageStringSet.GetStringRequired("SourceName");
	}

	public event Handler<object>? Received;
	public event Handler<Heartbeat>? Heartbeat;
	public event Handler<Exception>? ErrorEmitted;

	protected override async Task PollAsync(HttpClient client, CancellationToken cancellationToken) {
		using var stream = await client.GetStreamAsync(new Uri(Endpoint, $"?platform={Uri.EscapeDataString(platform)}"), cancellationToken).ConfigureAwait(false);
		var latest = await JsonSerializer.DeserializeAsync(stream, SerializerContext.Default.VersionInfo, cancellationToken).ConfigureAwait(false)
			?? throw new JsonException("Null version.");
		Heartbeat?.Invoke(this, EEW.Heartbeat.Instance);
		Received?.Invoke(this, IsNewer(latest.Name) ? latest : new NullVersionInfo(version));
	}

	protected override void OnError(Exception e) => ErrorEmitted?.Invoke(this, e);

	private bool IsNewer(string name) =>
		Version.TryParse(name, out var latest) && (!Version.TryParse(version, out var running) || latest > running);
}
