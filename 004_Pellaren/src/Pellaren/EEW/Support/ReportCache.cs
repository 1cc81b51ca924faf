/*
 * Keeps reports sorted by invalidation time and notifies subscribers of each add and remove. A new
 * report evicts stored reports whose unit keys it fully covers. PruneAsync runs as a loop that
 * drops expired reports from the head, then waits until the next expiry or until AddReport
 * releases the semaphore. All list access and callbacks happen under a lock on the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Support;

public class ReportCache : IDisposable
{
	private readonly List<ReportModel> _list = [];
	/// <summary>
	/// Starts at zero with a maximum of one, so waits block until AddReport signals; the
	/// CurrentCount check keeps Release from exceeding that maximum.
	/// </summary>
	private readonly SemaphoreSlim _semaphore = new(0, 1);
	private ItemCallback<ReportModel>? _reportChanged;
	public event ItemCallback<ReportModel>? ReportChanged {
		// New subscribers get every stored report as Step.Initial under the lock, so no change
		// slips in between the replay and live events.
		add {
			if (value == null) return;
			lock (_list) {
				foreach (var model in _list) value(model, Step.Initial);
				_reportChanged += value;
			}
		}
		remove => _reportChanged -= value;
	}

	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing) {
		if (disposing) {
			_semaphore.Dispose();
		}
	}

	public void AddReport(ReportModel report) {
		if (report == null) return;
		var now = DateTimeOffset.UtcNow;
		lock (_list) {
			if (report.UnitKeys.Count > 0) {
				for (int i = _list.Count - 1; i >= 0; i--) {
					var model = _list[i];
					// A stored report is removed only if each of its keys is covered by some key
					// of the new report; iterating backwards keeps RemoveAt indexes valid.
					if (!model.UnitKeys.All(key => report.UnitKeys.Any(key.IsCoveredBy))) continue;
					_list.RemoveAt(i);
					_reportChanged?.Invoke(model, Step.Remove);
				}
			}
			// Reports with no invalidation time, or one already past, are not stored, though they
			// can still evict others.
			if (report.InvalidatedTime is not DateTimeOffset invalidatedTime || !(invalidatedTime > now)) return;
			int index = _list.BinarySearch(report, ReportTimeComparer.Instance);
			if (index < 0) index = ~index;
			_list.Insert(index, report);
			_reportChanged?.Invoke(report, Step.Add);
			if (_semaphore.CurrentCount == 0) _semaphore.Release();
		}
	}

	public async Task PruneAsync(CancellationToken cancellationToken) {
		while (true) {
			int timeout = Timeout.Infinite;
			var now = DateTimeOffset.UtcNow;
			lock (_list) {
				while (_list.Count > 0) {
					var model = _list[0];
					// Sorting means the first unexpired report ends the sweep.
					if (model.InvalidatedTime!.Value > now) break;
					_list.RemoveAt(0);
					_reportChanged?.Invoke(model, Step.Remove);
				}
				if (_list.Count > 0) {
					var delay = _list[0].InvalidatedTime!.Value - now;
					// An empty list waits without limit; otherwise the delay is offset and clamped
					// by constants before the int cast.
					timeout = (int)Math.Clamp(delay.TotalMilliseconds + ConstantHolder.Double920, ConstantHolder.Double928, ConstantHolder.Double936);
				}
			}
			try {
				await _semaphore.WaitAsync(timeout, cancellationToken).ConfigureAwait(true);
			}
			catch (OperationCanceledException) {
				return;
			}
		}
	}

	private sealed class ReportTimeComparer : IComparer<ReportModel> {
		private static ReportTimeComparer? _instance;
		public static ReportTimeComparer Instance => _instance ??= new ReportTimeComparer();
		public int Compare(ReportModel? x, ReportModel? y) {
			// Reports without a time sort before any report that has one.
			if (x?.InvalidatedTime is not DateTimeOffset a) return y?.InvalidatedTime is DateTimeOffset ? -1 : 0;
			if (y?.InvalidatedTime is not DateTimeOffset b) return 1;
			return a.CompareTo(b);
		}
	}
}
