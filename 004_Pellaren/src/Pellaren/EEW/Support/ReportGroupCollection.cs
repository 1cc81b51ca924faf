using System.Collections;
using System.Collections.Generic;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Support
{
	/// <summary>
	/// A collection of report groups.
	/// </summary>
	public class ReportGroupCollection : IReadOnlyList<ReportGroup>
	{
		/// <summary>
		/// The number of groups in the collection.
		/// </summary>
		public int Count => _items.Count;

		/// <summary>
		/// Gets the group at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the group to get.</param>
		public ReportGroup this[int index] => _items[index];

		readonly List<ReportGroup> _items = [];
		readonly Dictionary<IReportUnitKey, ReportGroup> _itemsByUnitKey = [];
		
		/// <summary>
		/// Initializes an empty group collection.
		/// </summary>
		public ReportGroupCollection() { }
		/// <summary>
		/// Initializes a group collection with the specified report model.
		/// </summary>
		/// <param name="data">The report model to add.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="data"/> is <see langword="null"/>.</exception>
		public ReportGroupCollection(ReportModel data) {
			_items = [];
			_itemsByUnitKey = [];
			ThrowHelper.ThrowIfNull(data, nameof(data));
			AddReport(data);
		}

		/// <summary>
		/// Keeps the group's key set and the lookup dictionary in step; a key indexed here maps to
		/// this group from now on.
		/// </summary>
		void AddIndex(ReportGroup item, IReportUnitKey unitKey) {
			item.AddUnitKey(unitKey);
			_itemsByUnitKey[unitKey] = item;
		}

		internal void AddReport(ReportModel data) {
			ReportGroup group = null;
			foreach (var unitKey in data.UnitKeys) {
				// The first key that already belongs to a group adopts that group. A later key
				// that hits a different group folds the current group into it, so reports sharing
				// any key end up in one group.
				if (_itemsByUnitKey.TryGetValue(unitKey, out var previous) && previous != group) {
					// Removed before merging because its latest issue time may change, and it is
					// re-inserted in sorted position below.
					_items.Remove(previous);
					if (group != null) {
						// The absorbed group's keys are re-pointed at the surviving group, so the
						// dictionary never refers to a discarded group.
						lock (previous) {
							foreach (var key in group.UnitKeys)
								AddIndex(previous, key);
							foreach (var report in group)
								previous.InsertSorted(report);
						}
					}
					group = previous;
					continue;
				}
				group ??= new ReportGroup();
				lock (group)
					AddIndex(group, unitKey);
			}
			group ??= new ReportGroup();
			lock (group)
				group.InsertSorted(data);
			// A group that is already present was taken out of the list above, so re-inserting it
			// here never duplicates it. Equal issue times land at the first matching position the
			// search returns.
			int index = _items.BinarySearch(group, IssueTimeComparer.Default);
			if (index < 0) index = ~index;
			_items.Insert(index, group);
		}

		/// <summary>
		/// Reports are re-added one by one, so groups from the other collection merge with
		/// overlapping groups here.
		/// </summary>
		internal void MergeFrom(ReportGroupCollection other) {
			foreach (var group in other._items) {
				foreach (var report in group)
					AddReport(report);
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		public List<ReportGroup>.Enumerator GetReportEnumerator() => _items.GetEnumerator();
		IEnumerator<ReportGroup> IEnumerable<ReportGroup>.GetEnumerator() => GetReportEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetReportEnumerator();

		class IssueTimeComparer : IComparer<ReportGroup>
		{
			public static IssueTimeComparer Default { get; } = new IssueTimeComparer();
			public int Compare(ReportGroup x, ReportGroup y) {
				// Null sorts before any group.
				if (x == null) return y == null ? 0 : -1;
				else if (y == null) return 1;
				return x.IssueTime.CompareTo(y.IssueTime);
			}
		}
	}
}
