using Pellaren.Common.Compat;
using Pellaren.EEW.Core;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;

namespace Pellaren.EEW.Support {
	public class ReportIndex {
		readonly Dictionary<Type, List<SortedEntry>> _prefixTreeRoots = new();
		readonly Dictionary<Type, Dictionary<IReportGroupKey, ReportModel>> _reportTables = new();

		readonly Dictionary<ReportModel, ReportGroupCollection> _qmDict = new();

		/// <summary>
		/// Gets the <see cref="ReportGroupCollection"/> instance bound to the specified report.
		/// </summary>
		public ReportGroupCollection? GetGroup(ReportModel r) {
			lock (_qmDict) {
				if (_qmDict.TryGetValue(r, out ReportGroupCollection? qm)) return qm;
				return null;
			}
		}

		/// <summary>
		/// Triggered after a report is added, with the <see cref="ReportGroupCollection"/> that holds it.
		/// </summary>
		public event EventHandler<ReportGroupCollection>? GroupCreated;

		/// <summary>
		/// Triggered when a <see cref="ReportGroupCollection"/> is merged into another one.
		/// </summary>
		public event EventHandler<ReportGroupCollection>? GroupUpdated;

		/// <summary>
		/// Updates the history with the specified report.
		/// </summary>
		public void AddModel(ReportModel r) {
			ThrowHelper.ThrowIfNull(r, nameof(r));
			if (r.IsExcludedFromHistory) return;
			ReportGroupCollection? qm = null;
			try {
				// This lock also guards both key tables.
				lock (_qmDict) {
					foreach (var k in r.GroupKeys) {
						var t = k.GetType();
						if (k is ISortableReportGroupKey sk) {
							List<SortedEntry>? root;
							if (!_prefixTreeRoots.TryGetValue(t, out root))
								_prefixTreeRoots.Add(t, root = new());
							var item = new SortedEntry(sk, r);
							int index = root.BinarySearch(item);
							if (index < 0) index = ~index;
							root.Insert(index, item);
							// The list is kept sorted by sort key, so entries that PreMatch the
							// new key sit next to it. Each scan stops at the first one that fails.
							// The new entry itself, at index, is skipped.
							for (int i = index - 1; i >= 0; i--) {
								var entry = root[i];
								if (!sk.PreMatch(entry.SortKey)) break;
								if (sk.Match(entry.SortKey)) UpdateReport(r, ref qm, entry.Model);
							}
							for (int i = index + 1; i < root.Count; i++) {
								var entry = root[i];
								if (!sk.PreMatch(entry.SortKey)) break;
								if (sk.Match(entry.SortKey)) UpdateReport(r, ref qm, entry.Model);
							}
						}
						else {
							Dictionary<IReportGroupKey, ReportModel>? root;
							if (!_reportTables.TryGetValue(t, out root))
								_reportTables.Add(t, root = new());
							ReportModel? r0;
							if (root.TryGetValue(k, out r0))
								UpdateReport(r, ref qm, r0);
							else
								root.Add(k, r);
						}
					}
					// Unmatched reports start their own group. Adding the same report twice throws
					// here.
					_qmDict.Add(r, qm ??= new(r));
				}
			}
			catch (Exception ex) {
				throw new CoreWorkerException("Failed to update the report history.", ex);
			}
			try {
				GroupCreated?.Invoke(this, qm);
			}
			catch (Exception ex) {
				throw new CoreWorkerException("An error occured while invoking event handlers.", ex);
			}
		}
		/// <summary>
		/// The first matching report's group adopts r. Any later match in a different group is
		/// merged into it, so one report can join several groups into one.
		/// </summary>
		void UpdateReport(ReportModel r, ref ReportGroupCollection? rGQM, ReportModel r0) {
			ReportGroupCollection qm = _qmDict[r0];
			if (rGQM is null) {
				rGQM = qm;
				lock (qm) qm.AddReport(r);
			}
			else if (rGQM != qm) MergeReports(rGQM, qm);
		}
		/// <summary>
		/// Every report of qm0 is remapped to qm, so no report still resolves to qm0. GroupUpdated
		/// fires while the _qmDict lock is held.
		/// </summary>
		void MergeReports(ReportGroupCollection qm, ReportGroupCollection qm0) {
			lock (qm) qm.MergeFrom(qm0);
			var groups = qm0.GetReportEnumerator();
			try {
				while (groups.MoveNext()) {
					var reports = groups.Current.GetReports();
					try {
						while (reports.MoveNext()) _qmDict[reports.Current] = qm;
					}
					finally {
						reports.Dispose();
					}
				}
			}
			finally {
				groups.Dispose();
			}
			GroupUpdated?.Invoke(this, qm0);
		}

		record struct SortedEntry(ISortableReportGroupKey SortKey, ReportModel Model) : IComparable<SortedEntry> {
			public readonly int CompareTo(SortedEntry other) => SortKey.CompareTo(other.SortKey);
		}
	}
}
