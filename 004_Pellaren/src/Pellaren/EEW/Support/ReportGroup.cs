using System;
using System.Collections;
using System.Collections.Generic;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Support
{
	/// <summary>
	/// A group of report models.
	/// </summary>
	public class ReportGroup : IReadOnlyList<ReportModel>
	{
		/// <summary>
		/// The unit keys of the group.
		/// </summary>
		public IReadOnlyCollection<IReportUnitKey> UnitKeys => _unitKeys;

		/// <summary>
		/// The most recent report model of the group.
		/// </summary>
		public ReportModel Latest => _items[_items.Count - 1];
		/// <summary>
		/// The <see cref="ReportModel.UtcIssueTime"/> of the most recent report model of the group.
		/// </summary>
		public DateTime IssueTime => Latest.UtcIssueTime;
		/// <summary>
		/// The UTC time at which the most recent report model is invalidated, or its issue time if it has none.
		/// </summary>
		public DateTime EffectiveTime {
			get {
				// Throws if the group has no reports, since Latest reads the last element. Every
				// group built by the collection gets a report before it is listed.
				var mostRecent = Latest;
				return mostRecent.InvalidatedTime?.UtcDateTime ?? mostRecent.UtcIssueTime;
			}
		}
		/// <summary>
		/// Whether the group is cancelled.
		/// </summary>
		public bool IsCancelled {
			get {
				// A group counts as cancelled only when its latest report carries a cancellation
				// revision key; earlier cancellations are ignored.
				var rk = Latest.RevisionKey;
				return rk is not null && rk.IsCancellation;
			}
		}

		/// <summary>
		/// The number of report models in the group.
		/// </summary>
		public int Count => _items.Count;

		/// <summary>
		/// Gets the report model at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the report model to get.</param>
		public ReportModel this[int index] => _items[index];

		internal void AddUnitKey(IReportUnitKey unitKey) {
			_unitKeys.Add(unitKey);
		}

		/// <summary>
		/// A report equal to an existing one by this order is inserted next to it; duplicates are
		/// kept, not rejected.
		/// </summary>
		internal void InsertSorted(ReportModel data) {
			int index = _items.BinarySearch(data, ReportModelComparer.Default);
			if (index < 0) index = ~index;
			_items.Insert(index, data);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		public List<ReportModel>.Enumerator GetReports() => _items.GetEnumerator();
		IEnumerator<ReportModel> IEnumerable<ReportModel>.GetEnumerator() => GetReports();
		IEnumerator IEnumerable.GetEnumerator() => GetReports();

		readonly List<ReportModel> _items = [];
		/// <summary>
		/// A set, so a key added twice during a merge is stored once.
		/// </summary>
		readonly HashSet<IReportUnitKey> _unitKeys = [];

		sealed class ReportModelComparer : IComparer<ReportModel>
		{
			public static ReportModelComparer Default { get; } = new ReportModelComparer();
			public int Compare(ReportModel x, ReportModel y) {
				if (x == null) return y == null ? 0 : -1;
				else if (y == null) return 1;
				var xKey = x.RevisionKey;
				if (xKey != null) {
					var yKey = y.RevisionKey;
					// Revision keys decide the order only when both exist and are comparable.
					// Otherwise, or on a tie, issue time decides.
					if (yKey != null && xKey.IsComparableWith(yKey)) {
						var result = xKey.CompareTo(yKey);
						if (result != 0) return result;
					}
				}
				// Fallback comparison by issue time.
				return x.UtcIssueTime.CompareTo(y.UtcIssueTime);
			}
		}
	}
}
