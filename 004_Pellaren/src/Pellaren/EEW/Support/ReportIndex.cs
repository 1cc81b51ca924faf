/*
 * Sorts incoming reports into ReportGroupCollection instances according to their group keys.
 * AddModel handles each key in turn. Sortable keys go into a sorted list per key type and are
 * tested against neighbouring entries. Other keys are looked up by equality in a dictionary per
 * key type. The first match joins the report to that match's group, and any other group matched
 * later is merged into it. All tables are guarded by the _groupByReport lock, and GroupCreated is
 * raised after that lock is released.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.Core;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;

namespace Pellaren.EEW.Support {
	public class ReportIndex {
		/// <summary>
		/// For each key type, the sortable keys in ascending order, so a new key's insertion point
		/// gives its nearest neighbours.
		/// </summary>
		readonly Dictionary<Type, List<SortedEntry>> _prefixTreeRoots = new();
		/// <summary>
		/// For each key type, the first report stored under each non-sortable key; a later report
		/// with an equal key joins that report's group instead of being stored.
		/// </summary>
		readonly Dictionary<Type, Dictionary<IReportGroupKey, ReportModel>> _reportTables = new();

		/// <summary>
		/// Each added report's current group; it is also the lock object for every table here.
		/// </summary>
		readonly Dictionary<ReportModel, ReportGroupCollection> _groupByReport = new();

		/// <summary>
		/// Gets the <see cref="ReportGroupCollection"/> instance bound to the specified report.
		/// </summary>
		public ReportGroupCollection? GetGroup(ReportModel r) {
			lock (_groupByReport) {
				if (_groupByReport.TryGetValue(r, out ReportGroupCollection? group)) return group;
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
			ReportGroupCollection? group = null;
			try {
				lock (_groupByReport) {
					foreach (var k in r.GroupKeys) {
						var t = k.GetType();
						if (k is ISortableReportGroupKey sk) {
							List<SortedEntry>? root;
							if (!_prefixTreeRoots.TryGetValue(t, out root))
								_prefixTreeRoots.Add(t, root = new());
							var item = new SortedEntry(sk, r);
							int index = root.BinarySearch(item);
							// A missing key gives the complement of its insertion point, so -3
							// becomes 2.
							if (index < 0) index = ~index;
							root.Insert(index, item);
							// The scan stops at the first neighbour that fails PreMatch, so
							// entries passing PreMatch must sit next to each other in sort order.
							for (int i = index - 1; i >= 0; i--) {
								var entry = root[i];
								if (!sk.PreMatch(entry.SortKey)) break;
								if (sk.Match(entry.SortKey)) UpdateReport(r, ref group, entry.Model);
							}
							for (int i = index + 1; i < root.Count; i++) {
								var entry = root[i];
								if (!sk.PreMatch(entry.SortKey)) break;
								if (sk.Match(entry.SortKey)) UpdateReport(r, ref group, entry.Model);
							}
						}
						else {
							Dictionary<IReportGroupKey, ReportModel>? root;
							if (!_reportTables.TryGetValue(t, out root))
								_reportTables.Add(t, root = new());
							ReportModel? matchedReport;
							if (root.TryGetValue(k, out matchedReport))
								UpdateReport(r, ref group, matchedReport);
							else
								root.Add(k, r);
						}
					}
					// A report that matched nothing gets a new group of its own; adding the same
					// report twice makes Add throw.
					_groupByReport.Add(r, group ??= new(r));
				}
			}
			catch (Exception ex) {
				throw new CoreWorkerException("Failed to update the report history.", ex);
			}
			try {
				GroupCreated?.Invoke(this, group);
			}
			catch (Exception ex) {
				throw new CoreWorkerException("An error occured while invoking event handlers.", ex);
			}
		}
		/// <summary>
		/// The first match adopts the matched group and adds r to it; a later match that resolves
		/// to a different group is merged into the adopted one.
		/// </summary>
		void UpdateReport(ReportModel r, ref ReportGroupCollection? group, ReportModel matchedReport) {
			ReportGroupCollection matchedGroup = _groupByReport[matchedReport];
			if (group is null) {
				group = matchedGroup;
				lock (matchedGroup) matchedGroup.AddReport(r);
			}
			else if (group != matchedGroup) MergeReports(group, matchedGroup);
		}
		/// <summary>
		/// Every report of mergedGroup is remapped to group, so no report still resolves to
		/// mergedGroup. GroupUpdated fires while the _groupByReport lock is held.
		/// </summary>
		void MergeReports(ReportGroupCollection group, ReportGroupCollection mergedGroup) {
			lock (group) group.MergeFrom(mergedGroup);
			var groups = mergedGroup.GetReportEnumerator();
			try {
				while (groups.MoveNext()) {
					var reports = groups.Current.GetReports();
					try {
						while (reports.MoveNext()) _groupByReport[reports.Current] = group;
					}
					finally {
						reports.Dispose();
					}
				}
			}
			finally {
				groups.Dispose();
			}
			// Handlers receive the absorbed group, not the one that survives.
			GroupUpdated?.Invoke(this, mergedGroup);
		}

		record struct SortedEntry(ISortableReportGroupKey SortKey, ReportModel Model) : IComparable<SortedEntry> {
			/// <summary>
			/// Only the sort key is compared and Model is ignored, so entries with equal keys count
			/// as equal.
			/// </summary>
			public readonly int CompareTo(SortedEntry other) => SortKey.CompareTo(other.SortKey);
		}
	}
}
