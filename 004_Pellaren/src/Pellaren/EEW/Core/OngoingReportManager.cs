/*
 * Keeps the reports that are still in effect, sorted by invalidation time, and tells subscribers
 * about each addition and removal. Report first drops held reports whose unit keys are all covered
 * by the new model's keys. It then inserts the model, but only if its invalidation time is still
 * in the future. RunAsync loops: it expires reports from the front of the list, then waits until
 * about half the time left to the next expiry, or until Report signals the semaphore. Subscription
 * and both paths lock the list, so handlers run under that lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Core {
	public class OngoingReportManager : IDisposable {
		public event CollectionChangedHandler<ReportViewModel> Changed {
			add {
				if (value == null) return;
				// A new subscriber first gets a Sync call for every held report, and is attached
				// under the same lock, so no Add or Remove can fall between the replay and the
				// subscription.
				lock (_ongoingReports) {
					foreach (var model in _ongoingReports) {
						value.Invoke(model, CollectionChangeAction.Sync);
					}
					m_changed += value;
				}
			}
			remove => m_changed -= value;
		}
		private CollectionChangedHandler<ReportViewModel>? m_changed;
		private readonly List<ReportViewModel> _ongoingReports = [];
		/// <summary>
		/// Starts at zero with a maximum of one and serves as a wake-up signal; Report releases
		/// only when the count is zero, which keeps Release within that maximum.
		/// </summary>
		private readonly SemaphoreSlim _semaphore = new(0, 1);

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				_semaphore.Dispose();
			}
		}

		public void Report(ReportViewModel? model) {
			if (model == null) return;
			var now = DateTimeOffset.UtcNow;
			lock (_ongoingReports) {
				if (model.UnitKeys.Count > 0) {
					// Revise previously ongoing reports
					for (int i = _ongoingReports.Count - 1; i >= 0; i--) {
						var report = _ongoingReports[i];
						if (report.UnitKeys.All(k => model.UnitKeys.Any(k.IsCoveredBy))) {
							_ongoingReports.RemoveAt(i);
							m_changed?.Invoke(report, CollectionChangeAction.Remove);
						}
					}
				}
				if (model.InvalidatedTime is DateTimeOffset invalidatedTime) {
					if (invalidatedTime - now > TimeSpan.Zero) {
						var insertIndex = _ongoingReports.BinarySearch(model, ReportViewModelInvalidatedTimeComparer.Instance);
						// A negative result is the complement of the insertion point; equal
						// invalidation times insert at whatever matching index the search returns.
						if (insertIndex < 0) insertIndex = ~insertIndex;
						_ongoingReports.Insert(insertIndex, model);
						m_changed?.Invoke(model, CollectionChangeAction.Add);

						if (_semaphore.CurrentCount == 0) {
							_semaphore.Release();
						}
					}
				}
			}
		}

		private sealed class ReportViewModelInvalidatedTimeComparer : IComparer<ReportViewModel> {
			private static ReportViewModelInvalidatedTimeComparer? s_instance;
			public static ReportViewModelInvalidatedTimeComparer Instance => s_instance ??= new();

			public int Compare(ReportViewModel? a, ReportViewModel? b) {
				if (a?.InvalidatedTime is not DateTimeOffset ta) return b?.InvalidatedTime == null ? 0 : -1;
				if (b?.InvalidatedTime is not DateTimeOffset tb) return 1;
				return ta.CompareTo(tb);
			}
		}

		public async Task RunAsync(CancellationToken cancellationToken) {
			while (true) {
				var now = DateTimeOffset.UtcNow;
				int waitMs;
				lock (_ongoingReports) {
					while (_ongoingReports.Count > 0) {
						var report = _ongoingReports[0];
						// Only models with a future InvalidatedTime are ever inserted, so the
						// null-forgiving access holds.
						if (report.InvalidatedTime!.Value > now) break;
						_ongoingReports.RemoveAt(0);
						m_changed?.Invoke(report, CollectionChangeAction.Remove);
					}
					if (_ongoingReports.Count > 0) {
						var timeSpan = _ongoingReports[0].InvalidatedTime!.Value - now;
						// Example: a report expiring in 10 s gives a 5000 ms wait; one expiring in
						// 1 s gives 500 ms, raised to 1000; one an hour away gives 100000 ms.
						waitMs = (int)Math.Clamp(timeSpan.TotalMilliseconds / 2, 1000D, 100000D);
					}
					else waitMs = Timeout.Infinite;
				}
				try {
					await _semaphore.WaitAsync(waitMs, cancellationToken);
				}
				catch (OperationCanceledException) {
					break;
				}
			}
		}
	}
}
