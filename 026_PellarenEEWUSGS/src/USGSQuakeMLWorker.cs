using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Pellaren.EEW.USGS;

/// <summary>
/// Polls a QuakeML summary feed (such as summary/significant_week.quakeml) and raises each new or
/// revised event.
/// </summary>
public class USGSQuakeMLWorker : USGSWorker {
	public USGSQuakeMLWorker(Uri baseUri) : base(baseUri) { }

	protected override async Task PollAsync(HttpClient client, Uri feedUri, CancellationToken cancellationToken) {
		foreach (var e in await GetQuakeMLEventsAsync(client, feedUri, cancellationToken).ConfigureAwait(false)) {
			// USGS names a revised origin or magnitude anew, so the key changes with each revision.
			var key = $"{e.publicID} {e.preferredOriginID} {e.preferredMagnitudeID}";
			if (IsKnown(key)) continue;
			Raise(e);
			MarkKnown(key);
		}
	}
}
