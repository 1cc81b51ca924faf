/*
 * Sorts each report, after the base engine raises Reported, into a ReportGroup through its group
 * keys. Sortable keys live in a sorted list per key type and are compared only with neighbours;
 * other keys match by equality in a dictionary per key type. The first match makes the report join
 * that report's group, and a later match in another group merges that group in and raises
 * GroupRemoved for it. The report's group is then raised through GroupUpdated. All grouping state
 * is guarded by the lock on _mappingReportToGroup.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;

namespace Pellaren.EEW.Core {
	public class GroupingCoreWorker : CoreWorker {
		private readonly Dictionary<Type, List<SortableGroupKeyReportPair>> _groupKeysByTypeSortable = [];
		private readonly Dictionary<Type, Dictionary<IReportGroupKey, ReportViewModel>> _groupKeysByType = [];
		private readonly Dictionary<ReportViewModel, ReportGroup> _mappingReportToGroup = [];
		public GroupingCoreWorker(ITTSWorker tts) : base(tts) { }

		public event EventHandler<ReportGroup>? GroupUpdated;
		public event EventHandler<ReportGroup>? GroupRemoved;

		protected override void Report(ReportViewModel model) {
			ThrowHelper.ThrowIfNull(model, nameof(model));
			base.Report(model);
			if (model.IsExcludedFromHistory) return;
			ReportGroup? group = null;
			try {
				lock (_mappingReportToGroup) {
					foreach (var key in model.GroupKeys) {
						var t = key.GetType();
						if (key is ISortableReportGroupKey skey) {
							if (!_groupKeysByTypeSortable.TryGetValue(t, out var list)) _groupKeysByTypeSortable.Add(t, list = []);
							var newPair = new SortableGroupKeyReportPair(skey, model);
							// A missing key gives the complement of its insertion point, so ~(-3)
							// inserts at 2.
							int idx = list.BinarySearch(newPair);
							if (idx < 0) idx = ~idx;
							list.Insert(idx, newPair);
							// The list is sorted, so the first neighbour failing PreMatch ends the
							// scan in that direction.
							for (int i = idx - 1; i >= 0; i--) {
								var (Key, Model) = list[i];
								if (!skey.PreMatch(Key)) break;
								if (skey.Match(Key)) AddToGroup(model, ref group, Model);
							}
							for (int i = idx + 1; i < list.Count; i++) {
								var (Key, Model) = list[i];
								if (!skey.PreMatch(Key)) break;
								if (skey.Match(Key)) AddToGroup(model, ref group, Model);
							}
						}
						else {
							if (!_groupKeysByType.TryGetValue(t, out var dict)) _groupKeysByType.Add(t, dict = []);
							// Only the first report with a key is stored; later reports with an
							// equal key join its group.
							if (!dict.TryGetValue(key, out var existing)) dict.Add(key, model);
							else AddToGroup(model, ref group, existing);
						}
					}
					// A report that matched nothing starts a group of its own.
					_mappingReportToGroup.Add(model, group ??= new(model));
				}
			}
			catch (Exception ex) {
				throw new CoreWorkerException("An error occurred while grouping report.", ex);
			}
			try {
				GroupUpdated?.Invoke(this, group);
			}
			catch (Exception ex) {
				throw new CoreWorkerException("An error occurred while processing report group.", ex);
			}
		}
		private void AddToGroup(ReportViewModel model, ref ReportGroup? group, ReportViewModel reference) {
			var refGroup = _mappingReportToGroup[reference];
			if (group == null) {
				group = refGroup;
				lock (group) group.Add(model);
			}
			else if (group != refGroup) {
				MergeGroup(group, refGroup);
			}
		}
		private void MergeGroup(ReportGroup dest, ReportGroup src) {
			lock (dest) dest.MergeFrom(src);
			// Every report of src now points to dest, so later matches against them find dest.
			foreach (var u in src) foreach (var r in u) _mappingReportToGroup[r] = dest;
			GroupRemoved?.Invoke(this, src);
		}

		private record struct SortableGroupKeyReportPair(ISortableReportGroupKey Key, ReportViewModel Model) : IComparable<SortableGroupKeyReportPair> {
			public readonly int CompareTo(SortableGroupKeyReportPair other) => Key.CompareTo(other.Key);
		}
	}
}
