/*
 * Sorts each report into a ReportGroup by its group keys, then raises GroupUpdated, or
 * GroupRemoved for a group absorbed in a merge. Plain keys match by equality in a per-type
 * dictionary that keeps the first report seen for each key. Sortable keys go into a per-type list
 * sorted by key, and neighbours on both sides are scanned while PreMatch holds, with Match
 * deciding. The first match puts the report into that report's group, and any other matched group
 * is merged into it. A report with no match starts a new group.
 */
using System;
using System.Collections.Generic;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Core {
	public class ReportGrouper {
		private readonly Dictionary<Type, List<SortableGroupKeyReportPair>> _groupKeysByTypeSortable = [];
		private readonly Dictionary<Type, Dictionary<IReportGroupKey, ReportViewModel>> _groupKeysByType = [];
		private readonly Dictionary<ReportViewModel, ReportGroup> _mappingReportToGroup = [];
		public event EventHandler<ReportGroup>? GroupUpdated;
		public event EventHandler<ReportGroup>? GroupRemoved;

		public void Report(ReportViewModel model) {
			ThrowHelper.ThrowIfNull(model);
			// Excluded reports are not grouped and raise no event.
			if (model.IsExcludedFromHistory) return;
			ReportGroup? group = null;
			try {
				// One lock guards all three maps; GroupUpdated is raised after it is released, but
				// GroupRemoved fires inside it.
				lock (_mappingReportToGroup) {
					foreach (IReportGroupKey key in model.GroupKeys) {
						var type = key.GetType();
						if (key is ISortableReportGroupKey skey) {
							if (!_groupKeysByTypeSortable.TryGetValue(type, out var groupKeysList)) {
								_groupKeysByTypeSortable.Add(type, groupKeysList = []);
							}

							var newPair = new SortableGroupKeyReportPair(skey, model);
							int i = groupKeysList.BinarySearch(newPair);
							if (i < 0) i = ~i;
							groupKeysList.Insert(i, newPair);

							for (int j = i - 1; j >= 0; j--) {
								var p = groupKeysList[j];
								// Each scan stops at the first neighbour PreMatch rejects, so
								// PreMatch must hold across a contiguous run of keys around the
								// new one.
								if (!skey.PreMatch(p.Key)) break;
								if (skey.Match(p.Key)) AddToGroup(model, ref group, p.Model);
							}
							for (int j = i + 1; j < groupKeysList.Count; j++) {
								var p = groupKeysList[j];
								if (!skey.PreMatch(p.Key)) break;
								if (skey.Match(p.Key)) AddToGroup(model, ref group, p.Model);
							}
						}
						else {
							if (!_groupKeysByType.TryGetValue(type, out var groupKeysMap)) {
								_groupKeysByType.Add(type, groupKeysMap = []);
							}

							// Only the first report with a key is stored; later reports reach its
							// group through the report-to-group map.
							if (!groupKeysMap.TryGetValue(key, out var sameGroupModel)) {
								groupKeysMap.Add(key, model);
							}
							else AddToGroup(model, ref group, sameGroupModel);
						}
					}

					// A report already mapped makes Add throw, which is rethrown as
					// CoreWorkerException.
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

		private void AddToGroup(ReportViewModel model, ref ReportGroup? group, ReportViewModel sameGroupModel) {
			var sameGroup = _mappingReportToGroup[sameGroupModel];
			if (group == null) {
				// On the first match the report is added to the matched group.
				group = sameGroup;
				lock (group) {
					group.Add(model);
				}
			}
			else if (group != sameGroup) {
				// A later match in another group merges that group in; the report itself is
				// already in the group and is not added again.
				MergeGroup(group, sameGroup);
			}
		}

		private void MergeGroup(ReportGroup group, ReportGroup mergedGroup) {
			lock (group) {
				group.MergeFrom(mergedGroup);
			}
			foreach (var unit in mergedGroup) {
				foreach (var model in unit) {
					// Every report of the absorbed group is re-pointed so later matches against it
					// reach the surviving group.
					_mappingReportToGroup[model] = group;
				}
			}
			GroupRemoved?.Invoke(this, mergedGroup);
		}

		private readonly record struct SortableGroupKeyReportPair(
			ISortableReportGroupKey Key, ReportViewModel Model
		) : IComparable<SortableGroupKeyReportPair> {
			public int CompareTo(SortableGroupKeyReportPair other) {
				// Orders by key only, so pairs with equal keys may be inserted at any equal
				// position.
				return Key.CompareTo(other.Key);
			}
		}
	}
}
