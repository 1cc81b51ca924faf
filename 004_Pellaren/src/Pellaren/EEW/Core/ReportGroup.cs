/*
 * Groups reports into units that share unit keys. ReportGroup keeps its units sorted by latest
 * issue time, and a dictionary maps each unit key to its unit. Each ReportUnit keeps its reports
 * sorted by revision key, or by issue time when revisions can't be compared. Add looks up each of
 * a report's keys. When the keys reach several existing units, the earlier units are folded into
 * the last one found, and the report is added to that unit. The unit is then re-inserted at its
 * sorted place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Core {
	public class ReportGroup : IReadOnlyList<ReportUnit> {
		/// <summary>
		/// Orders null before any unit, then by the issue time of each unit's latest report.
		/// </summary>
		private class ReportUnitLatestIssueTimeComparer : IComparer<ReportUnit?> {
			private static ReportUnitLatestIssueTimeComparer? s_instance;
			public static ReportUnitLatestIssueTimeComparer Instance => s_instance ??= new();
			public int Compare(ReportUnit? a, ReportUnit? b) {
				if (a == null) return b == null ? 0 : -1;
				if (b == null) return 1;
				return a.LatestIssueTime.CompareTo(b.LatestIssueTime);
			}
		}

		private readonly List<ReportUnit> _list = [];
		private readonly Dictionary<IReportUnitKey, ReportUnit> _dict = [];

		public int Count => _list.Count;

		public ReportUnit this[int index] => _list[index];

		public ReportGroup(ReportViewModel report) {
			ThrowHelper.ThrowIfNull(report);
			Add(report);
		}

		/// <summary>
		/// Re-pointing the key in the dictionary is what lets a later lookup find the unit that
		/// absorbed a merged one.
		/// </summary>
		private void AddKey(ReportUnit unit, IReportUnitKey key) {
			unit.AddKey(key);
			_dict[key] = unit;
		}

		internal void Add(ReportViewModel report) {
			ReportUnit? targetUnit = null;
			foreach (var key in report.UnitKeys) {
				// Example: keys A then B, where A maps to U1 and B to U2. A removes U1 from the
				// list and makes it the target. B removes U2, copies U1's keys and reports into
				// U2, re-points A to U2, and U2 becomes the target, so U1 is dropped.
				if (_dict.TryGetValue(key, out var unit) && targetUnit != unit) {
					_list.Remove(unit);
					if (targetUnit != null) {
						lock (unit) {
							foreach (var k in targetUnit.Keys) {
								AddKey(unit, k);
							}
							foreach (var model in targetUnit) {
								unit.Add(model);
							}
						}
					}
					targetUnit = unit;
				}
				else {
					// A key that has no unit yet, or that already maps to the target, is added to
					// the target, which is created for the first such key.
					targetUnit ??= new();
					lock (targetUnit) {
						AddKey(targetUnit, key);
					}
				}
			}
			// A report with no unit keys gets a fresh unit of its own.
			targetUnit ??= new();
			lock (targetUnit) {
				targetUnit.Add(report);
			}
			// The target was removed from the list when it was found, or is new, so re-inserting
			// keeps each unit listed once and sorted by its updated latest issue time.
			var insertIndex = _list.BinarySearch(targetUnit, ReportUnitLatestIssueTimeComparer.Instance);
			if (insertIndex < 0) insertIndex = ~insertIndex;
			_list.Insert(insertIndex, targetUnit);
		}

		internal void MergeFrom(ReportGroup other) {
			// Re-adds every report from the other group, so its units are rebuilt through this
			// group's key dictionary and can merge with units here.
			foreach (var unit in other._list) {
				foreach (var model in unit) {
					Add(model);
				}
			}
		}

		public List<ReportUnit>.Enumerator GetEnumerator() => _list.GetEnumerator();
		IEnumerator<ReportUnit> IEnumerable<ReportUnit>.GetEnumerator() => GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
	public class ReportUnit : IReadOnlyList<ReportViewModel> {
		private class ReportViewModelRevisionComparer : IComparer<ReportViewModel?> {
			private static ReportViewModelRevisionComparer? s_instance;
			public static ReportViewModelRevisionComparer Instance => s_instance ??= new();
			/// <summary>
			/// Where both revision keys exist, are comparable and differ, they decide the order;
			/// otherwise the earlier issue time sorts first.
			/// </summary>
			public int Compare(ReportViewModel? a, ReportViewModel? b) {
				if (a == null) return b == null ? 0 : -1;
				if (b == null) return 1;
				if (a.RevisionKey is IReportRevisionKey k1
					&& b.RevisionKey is IReportRevisionKey k2
					&& k1.IsComparableWith(k2)
				) {
					var result = k1.CompareTo(k2);
					if (result != 0) return result;
				}
				return a.UtcIssueTime.CompareTo(b.UtcIssueTime);
			}
		}

		private readonly List<ReportViewModel> _reports = [];
		private readonly HashSet<IReportUnitKey> m_keys = [];

		public IReadOnlyCollection<IReportUnitKey> Keys => m_keys;
		/// <summary>
		/// Indexes the last report; every unit gets a report in ReportGroup.Add before it is
		/// listed.
		/// </summary>
		public ReportViewModel LatestReport => _reports[^1];
		public DateTime LatestIssueTime => LatestReport.UtcIssueTime;
		public DateTime LatestActiveTime {
			get {
				// Uses the invalidation time when the latest report has one, otherwise its issue
				// time.
				if (LatestReport.InvalidatedTime is DateTimeOffset invalidatedTime) {
					return invalidatedTime.UtcDateTime;
				}
				return LatestReport.UtcIssueTime;
			}
		}
		public bool IsCanceled => LatestReport.RevisionKey?.IsCancellation ?? false;
		public int Count => _reports.Count;
		public ReportViewModel this[int index] => _reports[index];

		internal void AddKey(IReportUnitKey key) {
			m_keys.Add(key);
		}

		internal void Add(ReportViewModel report) {
			var insertIndex = _reports.BinarySearch(report, ReportViewModelRevisionComparer.Instance);
			if (insertIndex < 0) insertIndex = ~insertIndex;
			_reports.Insert(insertIndex, report);
		}

		public List<ReportViewModel>.Enumerator GetEnumerator() => _reports.GetEnumerator();
		IEnumerator<ReportViewModel> IEnumerable<ReportViewModel>.GetEnumerator() => GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
