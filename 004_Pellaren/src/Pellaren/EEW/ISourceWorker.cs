using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Pellaren.Common;

namespace Pellaren.EEW {
	/// <summary>
	/// A source of reports: raises each model it receives, a heartbeat while its connection is
	/// alive, and the errors it meets; it runs until cancelled.
	/// </summary>
	public interface ISourceWorker {
		string GetName([NotNull] ref CultureInfo? culture);
		Task RunAsync(CancellationToken cancellationToken);
		event Handler<object>? Received;
		event Handler<Heartbeat>? Heartbeat;
		event Handler<Exception>? ErrorEmitted;
	}

	/// <summary>
	/// The argument of a worker's heartbeat.
	/// </summary>
	public sealed class Heartbeat {
		public static Heartbeat Instance { get; } = new();
		private Heartbeat() { }
	}
}
