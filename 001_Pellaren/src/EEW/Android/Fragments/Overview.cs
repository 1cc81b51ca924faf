/*
 * Shows earthquake-style reports from a bound WorkerService as a map with a bottom sheet over it.
 * The bottom sheet holds two lists: grouped history, and ongoing reports plus one selected report.
 * The service's events feed the adapters, mostly through RunOnUiThread. A ReportMapViewBinder
 * watches the current-report adapter and keeps the map's POI list in step with its positions. The
 * toolbar gets a status badge summed from the service's Status entries. Any AggregateException or
 * MapGenerationException raised while updating is shown in a dialog instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.Navigation;
using AndroidX.Preference;
using AndroidX.RecyclerView.Widget;
using Pellaren.EEW.Android.Map;
using Pellaren.EEW.Colors;
using Pellaren.EEW.Core;
using Pellaren.EEW.Report;
using Google.Android.Flexbox;
using Google.Android.Material.Badge;
using Google.Android.Material.BottomSheet;
using CollectionChangeAction = Pellaren.EEW.Core.CollectionChangeAction;

namespace Pellaren.EEW.Android.Fragments {
	[Register("world.pellaren.eew.fragments.Overview")]
	sealed class Overview : Fragment, IMenuProvider {
		/// <summary>
		/// Set on every OnCreateView by casting Activity, so this fragment only works when hosted
		/// by MainActivity.
		/// </summary>
		MainActivity _activity;
		/// <summary>
		/// Null until OnServiceBinded delivers a service. Most handlers check it, so events that
		/// arrive before binding or after OnDestroyView do nothing.
		/// </summary>
		WorkerService _service;

		BottomSheetBehavior _bottomSheetBehavior;
		BadgeDrawable _statusBadge;
		/// <summary>
		/// Created lazily in OnPrepareMenu and reused. The same delegate instances must be passed
		/// to += and -=, so register and unregister can pair up.
		/// </summary>
		PropertyChangedEventHandler _statusPropertyUpdatedHandler;
		NotifyCollectionChangedEventHandler _statusCollectionUpdatedHandler;
		SpacesItemDecoration _itemDeco;
		RecyclerView _listView;
		RecyclerView _currentListView;
		MapView _mapView;
		MasterMapPoiProvider _mapPoiProvider;
		BottomSheetCallback _bottomSheetCallback;
		ReportGroupListAdapter _listAdapter;
		CurrentReportListAdapter _currentListAdapter;
		ReportMapViewBinder _reportMapViewBinder;
		/// <summary>
		/// Last added report that was neither invalidated nor a cancellation. OnOngoingReported
		/// falls back to it when the ongoing list empties.
		/// </summary>
		ReportViewModel _latestHistoryReport;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			_activity = (MainActivity)Activity;
			var view = inflater.Inflate(Resource.Layout.overview, container, false);

			var bottomSheet = view.FindViewById(Resource.Id.group_list_container);
			// Copies the background from its constant state and mutates it, so the alpha changes
			// below and in BottomSheetCallback touch only this sheet's drawable and not other
			// views sharing the same resource.
			bottomSheet.Background = bottomSheet.Background.GetConstantState().NewDrawable().Mutate();
			// Starts fully transparent. BottomSheetCallback.OnSlide fades it in as the sheet is
			// dragged up.
			bottomSheet.Background.Alpha = 0;
			_bottomSheetBehavior = BottomSheetBehavior.From(bottomSheet);

			_listView = view.FindViewById<RecyclerView>(Resource.Id.group_list);
			_currentListView = view.FindViewById<RecyclerView>(Resource.Id.group_current_list);
			_mapView = view.FindViewById<MapView>(Resource.Id.map_view);
			_mapView.PoiProvider = _mapPoiProvider = new MasterMapPoiProvider();

			// One decoration instance is shared by both top-level lists. It is disposed once, in
			// Dispose.
			_itemDeco = new((int)Resources.GetDimension(Resource.Dimension.default_elevation_with_gap), false, false);
			_listView.AddItemDecoration(_itemDeco);
			_currentListView.AddItemDecoration(_itemDeco);

			_bottomSheetBehavior.AddBottomSheetCallback(_bottomSheetCallback = new BottomSheetCallback());

			_activity.AddMenuProvider(this);

			// Switches the map to a software layer when the compatibility setting is on; the scale
			// value is applied as given.
			if (SharedSettings.Instance.UseCompatibilityMapView) {
				_mapView.SetLayerType(global::Android.Views.LayerType.Software, null);
				_mapView.BaseScale = 1000;
			}

			// Adapters and service events are only wired up when the activity reports a bound
			// service, in OnServiceBinded.
			_activity.ServiceBinded += OnServiceBinded;

			return view;
		}

		public override void OnDestroyView() {
			// Teardown only runs if a service was bound. Event handlers are removed before the
			// adapters are detached and disposed, so late service events find null adapters and
			// return.
			if (_service != null) {
				_service.Reported -= OnReported;
				_service.OngoingReported -= OnOngoingReported;
				_service.GroupUpdated -= OnGroupUpdated;
				_service.WorkerBuilded -= OnWorkerBuilded;
				UnregisterStatusChangeEventHandlers();
				_service = null;
				// Adapters are detached from their RecyclerViews before being disposed. The binder
				// is disposed with them, since it observes the current-list adapter.
				_listView.SetAdapter(null);
				_listAdapter?.Dispose();
				_currentListView?.SetAdapter(null);
				_currentListAdapter?.Dispose();
				_reportMapViewBinder?.Dispose();
				_listAdapter = null;
				_currentListAdapter = null;
				_reportMapViewBinder = null;
			}
			_activity.RemoveMenuProvider(this);
			_activity.ServiceBinded -= OnServiceBinded;
			base.OnDestroyView();
		}

		/// <summary>
		/// Releases the managed wrappers for views, adapters and decorations held in fields.
		/// Adapters and the binder may already have been disposed and nulled in OnDestroyView.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (disposing) {
				_bottomSheetBehavior?.Dispose();
				_statusBadge?.Dispose();
				_listView?.Dispose();
				_currentListView?.Dispose();
				_itemDeco?.Dispose();
				_mapView?.Dispose();
				_bottomSheetCallback?.Dispose();
				_listAdapter?.Dispose();
				_currentListAdapter?.Dispose();
				_reportMapViewBinder?.Dispose();
			}
		}

		public void OnCreateMenu(IMenu menu, MenuInflater inflater) {
			inflater.Inflate(Resource.Menu.overview, menu);
		}
		/// <summary>
		/// Runs each time the menu is prepared. It attaches the badge to the status item on the
		/// activity's toolbar, starts it hidden, then lets UpdateStatusBadge decide visibility and
		/// number.
		/// </summary>
		public void OnPrepareMenu(IMenu menu) {
			_statusBadge ??= BadgeDrawable.Create(Context);
			_statusPropertyUpdatedHandler ??= (_, _) => _activity.RunOnUiThread(UpdateStatusBadge);
			_statusCollectionUpdatedHandler ??= (_, _) => _activity.RunOnUiThread(UpdateStatusBadge);
			_statusBadge.SetVisible(false);
			BadgeUtils.AttachBadgeDrawable(_statusBadge, _activity.Toolbar, Resource.Id.menu_item_status);
			UpdateStatusBadge();
		}
		public void OnMenuClosed(IMenu menu) {
			// The badge is dropped on close; the next OnPrepareMenu creates and attaches a fresh
			// one.
			_statusBadge?.Dispose();
			_statusBadge = null;
		}
		public bool OnMenuItemSelected(IMenuItem item) {
			if (item == null) return false;
			switch (item.ItemId) {
				case Resource.Id.menu_item_status:
					// After navigating away, the fragment removes itself as menu provider, so its
					// items and badge stop being added to the shared toolbar.
					Navigation.FindNavController(View).Navigate(Resource.Id.action_overview_to_status);
					_activity.RemoveMenuProvider(this);
					return true;
				case Resource.Id.menu_item_sources:
					Navigation.FindNavController(View).Navigate(Resource.Id.action_overview_to_sources);
					_activity.RemoveMenuProvider(this);
					return true;
			}
			return false;
		}

		/// <summary>
		/// Stores the service before the null check, so a null service also clears the reference.
		/// With a real service, it registers status handlers, builds fresh adapters and the map
		/// binder, then subscribes to report events last.
		/// </summary>
		public void OnServiceBinded(WorkerService service) {
			_service = service;
			if (service == null) return;
			_service.WorkerBuilded += OnWorkerBuilded;
			RegisterStatusChangeEventHandlers();
			_activity.RunOnUiThread(UpdateStatusBadge);
			_listView.SetAdapter(_listAdapter = new ReportGroupListAdapter(this));
			_currentListView.SetAdapter(_currentListAdapter = new CurrentReportListAdapter(this));
			// The binder observes the current-list adapter. Every insert, change or removal there
			// becomes a matching change in the map POI list at the same positions.
			_currentListAdapter.RegisterAdapterDataObserver(_reportMapViewBinder = new ReportMapViewBinder(_currentListAdapter, _mapPoiProvider, _mapView));
			service.Reported += OnReported;
			service.OngoingReported += OnOngoingReported;
			service.GroupUpdated += OnGroupUpdated;
		}

		/// <summary>
		/// When the service rebuilds its workers, handlers are taken off and put back on whatever
		/// entries Status now holds, and the badge is refreshed.
		/// </summary>
		void OnWorkerBuilded(object sender, EventArgs e) {
			UnregisterStatusChangeEventHandlers();
			RegisterStatusChangeEventHandlers();
			_activity.RunOnUiThread(UpdateStatusBadge);
		}
		void RegisterStatusChangeEventHandlers() {
			if (_service == null) return;
			// Hooks every status entry's PropertyChanged. It hooks CollectionChanged only when
			// that entry's Exceptions collection supports change notification.
			foreach (var pair in _service.Status) {
				var status = pair.Value;
				status.PropertyChanged += _statusPropertyUpdatedHandler;
				if (status.Exceptions is INotifyCollectionChanged coll)
					coll.CollectionChanged += _statusCollectionUpdatedHandler;
			}
		}
		void UnregisterStatusChangeEventHandlers() {
			if (_service == null) return;
			foreach (var pair in _service.Status) {
				var status = pair.Value;
				status.PropertyChanged -= _statusPropertyUpdatedHandler;
				if (status.Exceptions is INotifyCollectionChanged coll)
					coll.CollectionChanged -= _statusCollectionUpdatedHandler;
			}
		}
		/// <summary>
		/// Example: two entries, one with 2 exceptions and one with a FatalException and no
		/// exceptions, give sum 3, so the badge shows 3. With no errors but one entry working and
		/// not connected, the badge shows as a dot with no number.
		/// </summary>
		void UpdateStatusBadge() {
			if (_service == null || _statusBadge == null) return;
			var dotVisible = _service.Status.Any(s => s.Value.IsWorking && !s.Value.IsConnected);
			var sum = _service.Status.Sum(s => s.Value.Exceptions.Count + (s.Value.FatalException != null ? 1 : 0));
			_statusBadge.SetVisible(dotVisible || sum > 0);
			if (sum > 0) _statusBadge.Number = sum;
			else _statusBadge.ClearNumber();
		}

		/// <summary>
		/// Ignores reports excluded from history or without a model. Otherwise it collapses the
		/// sheet and makes the report the adapter's selected report, which the map binder then
		/// draws.
		/// </summary>
		void SwitchToReport(ReportViewModel e) {
			if (e.IsExcludedFromHistory) return;
			if (e.Model == null) return;
			_bottomSheetBehavior.State = BottomSheetBehavior.StateCollapsed;
			GuardException(() => {
				if (_currentListAdapter == null) return;
				_currentListAdapter.SelectedReport = e;
			});
		}
		/// <summary>
		/// Only Add is handled. On the UI thread, the report becomes the selected report and, if it
		/// is still valid and not a cancellation, the fallback for later.
		/// </summary>
		void OnReported(ReportViewModel e, CollectionChangeAction action) {
			switch (action) {
				case CollectionChangeAction.Add:
					_activity?.RunOnUiThread(() => {
						SwitchToReport(e);
						if (!e.InvalidatedTime.HasValue && e.RevisionKey?.IsCancellation != true)
							_latestHistoryReport = e;
					});
					break;
			}
		}
		/// <summary>
		/// Reset runs right away on the caller's thread. Add and Remove are posted to the UI
		/// thread. All of them go through GuardException, because adapter changes drive map
		/// building, which can throw.
		/// </summary>
		void OnOngoingReported(ReportViewModel e, CollectionChangeAction action) {
			switch (action) {
				case CollectionChangeAction.Reset:
					GuardException(() => _currentListAdapter?.Add(e));
					break;
				case CollectionChangeAction.Add:
					RunOnUIThreadGuarded(() => _currentListAdapter?.Add(e));
					break;
				case CollectionChangeAction.Remove:
					RunOnUIThreadGuarded(() => {
						if (_currentListAdapter == null) return;
						_currentListAdapter.Remove(e);
						// When the last ongoing report is removed, the SwitchBackToHistory setting
						// is on, and a fallback exists, the last history report is shown as the
						// selected entry.
						if (_currentListAdapter.ItemCount == 0 && SharedSettings.Instance.SwitchBackToHistory && _latestHistoryReport != null)
							_currentListAdapter.SelectedReport = _latestHistoryReport;
					});
					break;
			}
		}
		void OnGroupUpdated(ReportGroup group, CollectionChangeAction action) {
			switch (action) {
				case CollectionChangeAction.Reset:
					GuardException(() => _listAdapter?.Add(group));
					break;
				case CollectionChangeAction.Add:
					RunOnUIThreadGuarded(() => {
						_listAdapter?.Add(group);
						// FindFirstVisibleItemPosition returns 0 when the list is at the top and
						// -1 when nothing is visible. Only then does it scroll to show the new
						// group inserted at position 0, so a user who scrolled down is not moved.
						if (_listView?.GetLayoutManager() is LinearLayoutManager layoutManager && layoutManager.FindFirstVisibleItemPosition() < 1)
							_listView.SmoothScrollToPosition(0);
					});
					break;
				case CollectionChangeAction.Remove:
					RunOnUIThreadGuarded(() => _listAdapter?.Remove(group));
					break;
			}
		}

		/// <summary>
		/// Posts the action to the activity's UI thread wrapped in GuardException. It does nothing
		/// if the activity reference is null.
		/// </summary>
		void RunOnUIThreadGuarded(Action action) {
			_activity?.RunOnUiThread(() => GuardException(action));
		}
		/// <summary>
		/// Catches only AggregateException, which ReportMapViewBinder throws after collecting map
		/// build failures, and MapGenerationException. Any other exception propagates.
		/// </summary>
		void GuardException(Action action) {
			try {
				action();
			}
			catch (AggregateException ex) {
				DisplayException(ex);
			}
			catch (Map.MapGenerationException ex) {
				DisplayException(ex);
			}
		}
		void DisplayException(Exception ex) {
			using AlertDialog.Builder builder = new(Context);
			// The message text comes from CrashReporter.DescribeAndSend. The builder is disposed
			// by the using declaration once Show has returned.
			builder
				.SetTitle(Resource.String.app_overview_exception)
				.SetMessage(CrashReporter.DescribeAndSend(ex))
				.SetPositiveButton(global::Android.Resource.String.Ok, (IDialogInterfaceOnClickListener)null)
				.Show();
		}

		/// <summary>
		/// True for a null key, or for a key with no serial that is neither a cancellation nor a
		/// final revision; such revisions get no revision label.
		/// </summary>
		private static bool ShouldHideRevision(IReportRevisionKey key) {
			return key == null || (!key.Serial.HasValue && !key.IsCancellation && !key.IsFinalRevision);
		}

		sealed class BottomSheetCallback : BottomSheetBehavior.BottomSheetCallback {
			public override void OnSlide(View bottomSheet, float slideOffset) {
				// slideOffset runs from 0 when collapsed to 1 when expanded, so alpha goes from 0
				// to 255. For example, halfway (0.5) gives 127.
				bottomSheet.Background.Alpha = (int)(slideOffset * 0xff);
			}
			public override void OnStateChanged(View bottomSheet, int newState) { }
		}

		/// <summary>
		/// Pairs a value with the culture it should be formatted and displayed in, so texts from
		/// reports in different languages keep their own locale.
		/// </summary>
		record struct Localized<T>(T Value, CultureInfo Culture);

		/// <summary>
		/// Shared binding for any card showing one report or a group summary: location, predicate,
		/// time, a highlighted key property, and a flexbox list of the other properties. Subclasses
		/// choose the card view and time format.
		/// </summary>
		abstract class ReportBaseViewHolder : RecyclerView.ViewHolder {
			protected Overview Fragment { get; private set; }
			readonly View _keyView;
			readonly TextView _keyTitleView;
			readonly TextView _keyValueView;
			readonly TextView _keyConditionView;
			readonly TextView _locationView;
			readonly TextView _predicateView;
			readonly TextView _timeView;
			readonly RecyclerView _propsView;
			readonly ReportPropertyListAdapter _propListAdapter;
			readonly SpacesItemDecoration _itemDeco;
			readonly global::Google.Android.Flexbox.FlexboxLayoutManager _propListLayoutManager;

			public ReportBaseViewHolder(Overview fragment, View itemView) : base(itemView) {
				Fragment = fragment;
				_keyView = itemView.FindViewById(Resource.Id.report_key_view);
				_keyTitleView = itemView.FindViewById<TextView>(Resource.Id.report_key_title_view);
				_keyValueView = itemView.FindViewById<TextView>(Resource.Id.report_key_value_view);
				_keyConditionView = itemView.FindViewById<TextView>(Resource.Id.report_key_condition_view);
				_locationView = itemView.FindViewById<TextView>(Resource.Id.report_location_view);
				_predicateView = itemView.FindViewById<TextView>(Resource.Id.report_predicate_view);
				_timeView = itemView.FindViewById<TextView>(Resource.Id.report_time_view);
				_propsView = itemView.FindViewById<RecyclerView>(Resource.Id.report_props_view);
				_propsView.SetAdapter(_propListAdapter = new ReportPropertyListAdapter(fragment));
				_propsView.AddItemDecoration(_itemDeco = new((int)fragment.Resources.GetDimension(Resource.Dimension.spacing_s), true, false));
				// Properties wrap like text in a flexbox and align on their baseline.
				_propsView.SetLayoutManager(_propListLayoutManager = new(fragment.Context) { AlignItems = AlignItems.Baseline });
			}

			protected override void Dispose(bool disposing) {
				base.Dispose(disposing);
				if (disposing) {
					_keyView.Dispose();
					_keyTitleView.Dispose();
					_keyValueView.Dispose();
					_keyConditionView.Dispose();
					_locationView.Dispose();
					_predicateView.Dispose();
					_timeView.Dispose();
					_propsView.Dispose();
					_propListAdapter.Dispose();
					_itemDeco.Dispose();
					_propListLayoutManager.Dispose();
				}
			}

			/// <summary>
			/// The view whose background gets the severity stroke. Subclasses point it at an inner
			/// layout instead of the whole item.
			/// </summary>
			protected virtual View ReportView => ItemView;

			protected virtual bool UseShortTimeFormat => false;

			/// <summary>
			/// Maps severity to a color through the configured mapping, and hands the color back so
			/// SetView can derive a readable text color from it.
			/// </summary>
			void SetSeverity(float severity, out IColor color) {
				color = SharedSettings.Instance.SeverityColorMapping.From(severity);
				SetMainColor(color.ToSrgb().ToAndroidColor());
			}
			/// <summary>
			/// Walks the drawable tree. GradientDrawables get a stroke of spacing_xxs width in the
			/// color; every layer of a LayerDrawable and the inner drawable of an InsetDrawable are
			/// visited in turn. Other drawable types are left as they are.
			/// </summary>
			protected void SetMainColor(global::Android.Graphics.Color color, Drawable drawable) {
				if (drawable is GradientDrawable gd) gd.SetStroke((int)Fragment.Resources.GetDimension(Resource.Dimension.spacing_xxs), color);
				else if (drawable is LayerDrawable ld) {
					for (int i = 0; i < ld.NumberOfLayers; ++i)
						SetMainColor(color, ld.GetDrawable(i));
				}
				else if (drawable is InsetDrawable id) SetMainColor(color, id.Drawable);
			}
			protected virtual void SetMainColor(global::Android.Graphics.Color color) {
				SetMainColor(color, ReportView.Background);
				using ColorDrawable shapedColor = new(color);
				// The key view gets a solid fill of the color. Disposing the wrapper releases only
				// the managed peer; the view keeps the drawable.
				_keyView.Background = shapedColor;
			}
			protected virtual void SetView(
				float mainSeverity,
				Localized<string> location,
				Localized<string> predicate,
				Localized<DateTimeOffset?> time, TimeZoneInfo timeZone,
				Localized<ReportViewModelProperty> keyProp,
				IEnumerable<Localized<ReportViewModelProperty>> props
			) {
				// Clipping to the outline keeps children inside the card's rounded background
				// shape.
				ReportView.ClipToOutline = true;
				SetSeverity(mainSeverity, out IColor mainColor);

				SetText(_locationView, location.Value, location.Culture);
				SetText(_predicateView, predicate.Value, predicate.Culture);
				if (time.Value.HasValue) {
					var utcTime = time.Value.Value;
					// A time zone set in settings overrides the report's own zone. The converted
					// value is shown as a plain DateTime without an offset.
					var timeZoneInfo = SharedSettings.Instance.OverrideTimeZone ?? timeZone;
					var localTime = TimeZoneInfo.ConvertTime(utcTime, timeZoneInfo).DateTime;
					// The short format is the culture's "G" pattern. The long format uses the
					// default ToString, or "G" followed by the zone text in parentheses when
					// DoDisplayTimeZone is set.
					if (UseShortTimeFormat)
						SetText(_timeView, localTime.ToString("G", time.Culture), time.Culture);
					else SetText(_timeView, SharedSettings.Instance.DoDisplayTimeZone ? string.Format(
						time.Culture, "{0:G} ({1})",
						localTime,
						timeZoneInfo.ToTimeZoneString(utcTime)
					) : localTime.ToString(time.Culture), time.Culture);
				}
				else SetText(_timeView, null, time.Culture);
				// With a key property, its title, value and condition share one text color chosen
				// by TextColorScheme for the severity and severity color. Without one, the whole
				// key block is hidden.
				if (keyProp.Value != null) {
					_keyView.Visibility = ViewStates.Visible;
					var keyValueColor = SharedSettings.Instance.TextColorScheme.From(
						"Severity", mainSeverity, mainColor
					).ToSrgb().ToAndroidColor();
					_keyTitleView.SetTextColor(keyValueColor);
					_keyValueView.SetTextColor(keyValueColor);
					_keyConditionView.SetTextColor(keyValueColor);
					SetText(_keyTitleView, keyProp.Value.Key, keyProp.Culture);
					SetText(_keyValueView, keyProp.Value.Value, keyProp.Culture);
					SetText(_keyConditionView, keyProp.Value.Condition, keyProp.Culture);
				}
				else _keyView.Visibility = ViewStates.Gone;
				_propListAdapter.Set(props);
			}
			/// <summary>
			/// Null or whitespace hides the view entirely. Callers pass null to clear a field, so
			/// no empty row keeps its space.
			/// </summary>
			protected static void SetText(TextView view, string text, CultureInfo culture) {
				if (string.IsNullOrWhiteSpace(text)) {
					view.Visibility = ViewStates.Gone;
					return;
				}
				view.Visibility = ViewStates.Visible;
				view.Text = text;
				SharedSettings.Instance.SetLocale(view, culture);
			}
		}

		/// <summary>
		/// Groups are appended to the list but shown newest first, so every position is mirrored:
		/// with 3 groups, position 0 is _groups[2].
		/// </summary>
		sealed class ReportGroupListAdapter : RecyclerView.Adapter {
			Overview _fragment;
			readonly List<ReportGroup> _groups;

			public ReportGroupListAdapter(Overview fragment) {
				_fragment = fragment;
				_groups = [];
			}

			public ReportGroup this[int position] => _groups[_groups.Count - position - 1];
			public override int ItemCount => _groups.Count;

			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
				if (holder is not ReportGroupViewHolder gholder) return;
				gholder.SetGroup(this[position]);
			}
			public override RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType) {
				return new ReportGroupViewHolder(_fragment, _fragment.LayoutInflater.Inflate(Resource.Layout.report_group_item, parent, false));
			}

			public void Add(ReportGroup group) {
				_groups.Add(group);
				// The newest group is always at display position 0, so an append is announced as
				// an insert at the top.
				NotifyItemInserted(0);
			}
			public void Remove(ReportGroup group) {
				// Searches from the end. Once the item is removed, Count - i is the mirrored
				// display position: with 4 groups and i = 1, Count becomes 3 and position 2 is
				// announced, which was 4 - 1 - 1 before the removal.
				int i = _groups.LastIndexOf(group);
				if (i == -1) return;
				_groups.RemoveAt(i);
				NotifyItemRemoved(_groups.Count - i);
			}
		}

		/// <summary>
		/// Card for a report group. A header summarises the group's most specific and most relevant
		/// data, and a collapsible inner list shows each unit.
		/// </summary>
		sealed class ReportGroupViewHolder : ReportBaseViewHolder {
			readonly LinearLayout _groupHeader;
			readonly LinearLayout _groupReport;
			readonly FrameLayout _expanderContainer;
			readonly LinearLayout _subListContainer;
			readonly FrameLayout _subListMargin;
			readonly RecyclerView _subListView;
			readonly ReportUnitListAdapter _listAdapter;
			readonly SpacesItemDecoration _itemDeco;
			/// <summary>
			/// The inner list's original background is kept, because SetGroup removes it for
			/// single-unit groups and puts it back for larger ones.
			/// </summary>
			readonly Drawable _subListViewBackground;

			public ReportGroupViewHolder(Overview fragment, View itemView) : base(fragment, itemView) {
				_groupHeader = itemView.FindViewById<LinearLayout>(Resource.Id.report_group_header);
				_groupHeader.Click += OnGroupHeaderClicked;
				_groupReport = itemView.FindViewById<LinearLayout>(Resource.Id.report_group_report);
				_expanderContainer = itemView.FindViewById<FrameLayout>(Resource.Id.report_group_expander_container);
				_subListContainer = itemView.FindViewById<LinearLayout>(Resource.Id.report_group_list_container);
				_subListMargin = itemView.FindViewById<FrameLayout>(Resource.Id.report_group_list_margin);
				_subListView = itemView.FindViewById<RecyclerView>(Resource.Id.report_group_list_view);
				_subListViewBackground = _subListView.Background;
				_listAdapter = new(fragment);
				_subListView.SetAdapter(_listAdapter);
				_itemDeco = new((int)fragment.Resources.GetDimension(Resource.Dimension.default_elevation_with_gap), false, true);
				_subListView.AddItemDecoration(_itemDeco);
			}

			protected override void Dispose(bool disposing) {
				base.Dispose(disposing);
				if (disposing) {
					_subListView.Dispose();
					_subListViewBackground.Dispose();
					_listAdapter.Dispose();
					_itemDeco.Dispose();
					_subListMargin.Dispose();
					_subListContainer.Dispose();
					_expanderContainer.Dispose();
					_groupReport.Dispose();
					_groupHeader.Dispose();
				}
			}

			protected override View ReportView => _groupReport;

			void OnGroupHeaderClicked(object sender, EventArgs e) {
				if (_subListContainer.Visibility == ViewStates.Visible) {
					_subListContainer.Visibility = ViewStates.Gone;
					_expanderContainer.Activated = false;
				} else {
					_subListContainer.Visibility = ViewStates.Visible;
					_expanderContainer.Activated = true;
				}
			}

			protected override void SetMainColor(global::Android.Graphics.Color color) {
				base.SetMainColor(color);
				// API 22 and later tint the expander and inner list through a ColorStateList.
				// Older versions apply a SrcIn color filter, using the saved background for the
				// list since its current background may be null.
				if (OperatingSystem.IsAndroidVersionAtLeast(22)) {
					using var colorStateList = global::Android.Content.Res.ColorStateList.ValueOf(color);
					_expanderContainer.BackgroundTintList = colorStateList;
					_subListView.BackgroundTintList = colorStateList;
				}
				else {
					_expanderContainer.Background?.SetColorFilter(color, PorterDuff.Mode.SrcIn);
					_subListViewBackground.SetColorFilter(color, PorterDuff.Mode.SrcIn);
				}
			}

			/// <summary>
			/// Takes a snapshot under a lock on the group, then builds the summary from that
			/// snapshot outside the lock. The lock keeps the inner adapter and the summary reading
			/// the same contents.
			/// </summary>
			public void SetGroup(ReportGroup group) {
				int size;
				ReportViewModel[] latestReports;
				DateTime latestGroupUpdateTime;
				lock (group) {
					_listAdapter.Set(group);
					_expanderContainer.Activated = false;
					size = group.Count;
					// Latest report of every non-canceled unit, in reverse group order.
					latestReports = [.. group
						.Where(u => !u.IsCanceled)
						.Select(u => u.LatestReport)
						.Reverse()
					];
					// Most recent active time across all units, canceled ones included. It decides
					// below whether the inner list starts expanded.
					latestGroupUpdateTime = group.Max(u => u.LatestActiveTime);
				}
				// Report with the highest LocationSpecificity. It supplies location and predicate,
				// and is null when every unit is canceled.
				var latestLocatedReport = latestReports.MaxBy(e => e.LocationSpecificity);
				// Uses the located report's time if it has one. Otherwise it takes the last timed
				// report in the reversed array, which is the timed unit nearest the start of the
				// group.
				var latestTimedReport =
					(latestLocatedReport?.Time == null ? null : latestLocatedReport) ??
					latestReports.LastOrDefault(e => e.Time.HasValue);
				// Collects every property with its report's culture, keeps one per property Type
				// (the first by the inner comparer), then orders the survivors with the outer
				// comparer.
				var latestProps = latestReports
					.SelectMany(e => e.Properties.Select(p => new Localized<ReportViewModelProperty>(p, e.Culture)))
					.GroupBy(p => p.Value.Type)
					.Select(g => g.OrderBy(p => p.Value, DefaultRVMPropertyInnerComparer.Instance).First())
					.ToArray()
				;
				// If any property has AccuracyOrder below 40, only properties below 40 are kept.
				// Example: orders 10 and 55 keep only 10. Orders 50 and 60 give no threshold, so
				// both stay, if ShouldDisplayInGroup allows them.
				int accuracyOrderThreshold = latestProps.Length == 0 ? int.MaxValue
					: latestProps.Min(p => p.Value.AccuracyOrder) < 40 ? 40 : int.MaxValue;
				latestProps = [.. latestProps
					.OrderBy(p => p.Value, DefaultRVMPropertyOuterComparer.Instance)
					.Where(p => p.Value.AccuracyOrder < accuracyOrderThreshold && DefaultRVMPropertyOuterComparer.Instance.ShouldDisplayInGroup(p.Value))
				];
				// The first remaining property becomes the key and sets the severity color, or -1
				// when none remain. FirstOrDefault of the struct gives a null Value, which SetView
				// treats as no key.
				SetView(
					latestProps.FirstOrDefault().Value?.Severity ?? -1f,
					new(latestLocatedReport?.Location, latestLocatedReport?.Culture),
					new(latestLocatedReport?.Predicate, latestLocatedReport?.Culture),
					new(latestTimedReport?.Time, latestTimedReport?.Culture), latestTimedReport?.TimeZone,
					latestProps.FirstOrDefault(), latestProps.Skip(1)
				);
				// A group with no location or only one unit shows no header. The unit list is
				// shown flat, with no background, padding or margin.
				if (latestLocatedReport?.Location == null || size <= 1) {
					_subListContainer.Visibility = ViewStates.Visible;
					_subListView.Background = null;
					_subListView.SetPadding(0, 0, 0, 0);
					_subListMargin.Visibility = ViewStates.Gone;
					_groupHeader.Visibility = ViewStates.Gone;
					return;
				}
				// Groups updated within the last five minutes open expanded; older ones start
				// collapsed behind the header.
				if (DateTime.UtcNow - latestGroupUpdateTime < TimeSpan.FromMinutes(5)) {
					_subListContainer.Visibility = ViewStates.Visible;
					_expanderContainer.Activated = true;
				}
				else _subListContainer.Visibility = ViewStates.Gone;
				_subListView.Background = _subListViewBackground;
				_subListMargin.Visibility = ViewStates.Visible;
				_groupHeader.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Base for adapters whose items are single reports. Binding passes each item to the
		/// ReportViewHolder at that position.
		/// </summary>
		abstract class ReportListAdapter(Overview fragment) : RecyclerView.Adapter {
			protected Overview Fragment => _fragment;
			Overview _fragment = fragment;

			public abstract void Add(ReportViewModel e);
			public abstract ReportViewModel this[int position] { get; }
			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
				if (holder is not ReportViewHolder vholder) return;
				vholder.SetViewModel(this[position]);
			}
		}

		/// <summary>
		/// Ongoing reports fill positions 0 to Count-1. One optional selected report, not in the
		/// ongoing list, sits in the extra slot at position Count.
		/// </summary>
		sealed class CurrentReportListAdapter(Overview fragment) : ReportListAdapter(fragment) {
			readonly List<ReportViewModel> _ongoingReports = [];
			ReportViewModel m_selectedReport;
			public ReportViewModel SelectedReport {
				get => m_selectedReport;
				set {
					// Example with 2 ongoing reports. Selecting an outside report when nothing is
					// selected inserts position 2. Replacing it changes position 2. Selecting an
					// ongoing report, or null, drops the extra slot by removing position 2.
					if (m_selectedReport == value) return;
					if (value == null) {
						m_selectedReport = null;
						NotifyItemRemoved(_ongoingReports.Count);
					}
					else if (_ongoingReports.Contains(value)) {
						if (m_selectedReport == null) return;
						m_selectedReport = null;
						NotifyItemRemoved(_ongoingReports.Count);
					}
					else if (m_selectedReport == null) {
						m_selectedReport = value;
						NotifyItemInserted(_ongoingReports.Count);
					}
					else {
						m_selectedReport = value;
						NotifyItemChanged(_ongoingReports.Count);
					}
				}
			}

			/// <summary>
			/// New ongoing reports go after existing ones, so the position is the old count.
			/// </summary>
			public override void Add(ReportViewModel e) {
				_ongoingReports.Add(e);
				NotifyItemInserted(_ongoingReports.Count - 1);
			}
			public void Remove(ReportViewModel e) {
				int i = _ongoingReports.IndexOf(e);
				if (i < 0) return;
				_ongoingReports.RemoveAt(i);
				NotifyItemRemoved(i);
			}

			/// <summary>
			/// One more than the ongoing count while a selected report exists.
			/// </summary>
			public override int ItemCount => _ongoingReports.Count + (m_selectedReport != null ? 1 : 0);

			public override ReportViewModel this[int position] {
				get {
					if (position != _ongoingReports.Count) return _ongoingReports[position];
					return m_selectedReport;
				}
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType) {
				return new OngoingReportViewHolder(Fragment, Fragment.LayoutInflater.Inflate(Resource.Layout.report_item_ongoing, parent, false));
			}
		}

		/// <summary>
		/// Report list of one unit, shown newest first with the same mirrored indexing as the group
		/// list.
		/// </summary>
		sealed class HistoryReportListAdapter(Overview fragment) : ReportListAdapter(fragment) {
			readonly List<ReportViewModel> _reports = [];

			public override ReportViewModel this[int position] => _reports[_reports.Count - position - 1];
			public override int ItemCount => _reports.Count;

			public override void Add(ReportViewModel e) {
				_reports.Add(e);
				NotifyItemInserted(0);
			}
			/// <summary>
			/// Replaces the whole list from the unit and announces a full data change.
			/// </summary>
			public void Set(ReportUnit unit) {
				_reports.Clear();
				_reports.AddRange(unit);
				NotifyDataSetChanged();
			}
			public override RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType) {
				return new HistoryReportViewHolder(Fragment, Fragment.LayoutInflater.Inflate(Resource.Layout.report_item_history, parent, false));
			}
		}

		/// <summary>
		/// Keeps _poiProvider.Pois parallel to the adapter's positions: entry i is the map element
		/// built from the report at position i, or null if building failed. Failures are collected
		/// and rethrown as one AggregateException after redrawing, so the caller's GuardException
		/// can show them.
		/// </summary>
		sealed class ReportMapViewBinder(CurrentReportListAdapter adapter, MasterMapPoiProvider poiProvider, MapView mapView) : RecyclerView.AdapterDataObserver {
			CurrentReportListAdapter _adapter = adapter;
			MasterMapPoiProvider _poiProvider = poiProvider;
			MapView _mapView = mapView;

			/// <summary>
			/// A full data change only triggers a redraw; the POI list is not rebuilt here.
			/// </summary>
			public override void OnChanged() {
				_mapView.FullPostInvalidate();
			}
			public override void OnItemRangeChanged(int positionStart, int itemCount) {
				List<Exception> exceptions = null;
				for (int i = positionStart; i < positionStart + itemCount; ++i) {
					// The old element is kept so it can be disposed after its replacement is in
					// place.
					var poi = _poiProvider.Pois[i];
					try {
						_poiProvider.Pois[i] = MapElementBuilder.Instance.Build(_adapter[i].Model, out var cult);
					}
					catch (MapGenerationException e) {
						// Null keeps the slot, so later indices still match adapter positions.
						_poiProvider.Pois[i] = null;
						(exceptions ??= []).Add(e);
					}
					if (poi is IDisposable disposable)
						disposable.Dispose();
				}
				_mapView.FullPostInvalidate();
				if (exceptions != null)
					throw new AggregateException(exceptions);
			}
			public override void OnItemRangeInserted(int positionStart, int itemCount) {
				List<Exception> exceptions = null;
				for (int i = positionStart; i < positionStart + itemCount; ++i) {
					try {
						// Elements are inserted in ascending order, so each index lands where the
						// adapter put the new item.
						_poiProvider.Pois.Insert(i, MapElementBuilder.Instance.Build(_adapter[i].Model, out var cult));
					}
					catch (MapGenerationException e) {
						_poiProvider.Pois.Insert(i, null);
						(exceptions ??= []).Add(e);
					}
				}
				_mapView.FullPostInvalidate();
				if (exceptions != null)
					throw new AggregateException(exceptions);
			}
			public override void OnItemRangeRemoved(int positionStart, int itemCount) {
				// Removes at the same start index itemCount times, because each removal shifts the
				// next element into that index, and disposes each removed element.
				for (int i = 0; i < itemCount; ++i) {
					var poi = _poiProvider.Pois[positionStart];
					_poiProvider.Pois.RemoveAt(positionStart);
					if (poi is IDisposable disposable)
						disposable.Dispose();
				}
				_mapView.FullPostInvalidate();
			}
		}

		/// <summary>
		/// Holds a copied list of properties and rebuilds every row on each Set.
		/// </summary>
		sealed class ReportPropertyListAdapter(Overview fragment) : RecyclerView.Adapter {
			Overview _fragment = fragment;
			List<Localized<ReportViewModelProperty>> _props = [];
			public override int ItemCount => _props.Count;
			public void Set(IEnumerable<Localized<ReportViewModelProperty>> props) {
				_props = [.. props];
				NotifyDataSetChanged();
			}
			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
				if (holder is not ReportPropertyViewHolder pholder) return;
				pholder.Set(_props[position]);
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType) {
				return new ReportPropertyViewHolder(_fragment.LayoutInflater.Inflate(Resource.Layout.report_property_item, parent, false));
			}
		}

		sealed class ReportPropertyViewHolder : RecyclerView.ViewHolder {
			readonly TextView _propView;
			public ReportPropertyViewHolder(View itemView) : base(itemView) {
				_propView = (TextView)itemView;
			}
			protected override void Dispose(bool disposing) {
				base.Dispose(disposing);
				if (disposing) {
					_propView.Dispose();
				}
			}
			public void Set(Localized<ReportViewModelProperty> prop) {
				var culture = prop.Culture;
				var item = prop.Value;
				// The key, value and condition present are joined with spaces in the property's
				// culture. Example: key "Depth", value "10 km", no condition gives "Depth 10 km".
				// Without a key, only the value is shown.
				var str = string.IsNullOrWhiteSpace(item.Key) ? item.Value : string.Format(culture, "{0} {1}", item.Key, item.Value);
				if (!string.IsNullOrWhiteSpace(item.Condition)) str = string.Format(culture, "{0} {1}", str, item.Condition);
				_propView.Text = str;
				SharedSettings.Instance.SetLocale(_propView, culture);
			}
		}

		/// <summary>
		/// Units of one group, shown newest first by mirrored indexing.
		/// </summary>
		sealed class ReportUnitListAdapter(Overview fragment) : RecyclerView.Adapter {
			Overview _fragment = fragment;
			readonly List<ReportUnit> _units = [];

			public void Set(ReportGroup group) {
				_units.Clear();
				_units.AddRange(group);
				NotifyDataSetChanged();
			}

			public override int ItemCount => _units.Count;
			public ReportUnit this[int position] => _units[_units.Count - position - 1];

			public override RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType) {
				return new ReportUnitViewHolder(_fragment, _fragment.LayoutInflater.Inflate(Resource.Layout.report_unit_item, parent, false));
			}

			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
				if (holder is not ReportUnitViewHolder vholder) return;
				vholder.Set(this[position]);
			}
		}

		/// <summary>
		/// Card for one report with an optional title row and a revision label. A click on it makes
		/// the bound report the selected one on the map.
		/// </summary>
		abstract class ReportViewHolder : ReportBaseViewHolder {
			readonly LinearLayout _header;
			readonly TextView _titleView;
			protected readonly TextView _revisionView;
			ReportViewModel _viewModel;

			public ReportViewHolder(Overview fragment, View itemView) : base(fragment, itemView) {
				_header = ItemView.FindViewById<LinearLayout>(Resource.Id.report_header);
				_titleView = itemView.FindViewById<TextView>(Resource.Id.report_title_view);
				_revisionView = itemView.FindViewById<TextView>(Resource.Id.report_revision_view);
				itemView.Click += OnClick;
			}

			protected override void Dispose(bool disposing) {
				base.Dispose(disposing);
				if (disposing) {
					_revisionView.Dispose();
					_titleView.Dispose();
					_header.Dispose();
				}
			}

			void OnClick(object sender, EventArgs e) {
				Fragment.SwitchToReport(_viewModel);
			}

			/// <summary>
			/// Also strokes the title and revision backgrounds, and fills the header with the solid
			/// color. Layouts without a title or header leave those null.
			/// </summary>
			protected override void SetMainColor(global::Android.Graphics.Color color) {
				base.SetMainColor(color);
				if (_titleView != null)
					SetMainColor(color, _titleView.Background);
				SetMainColor(color, _revisionView.Background);
				using ColorDrawable shapedColor = new(color);
				if (_header != null)
					_header.Background = shapedColor;
			}

			public virtual void SetViewModel(ReportViewModel viewModel, bool hideRevision = false) {
				_viewModel = viewModel;

				if (_titleView != null) {
					// The title is followed by " | " and the source when a source is present.
					string title = viewModel.Title ?? "";
					if (!string.IsNullOrWhiteSpace(viewModel.Source))
						title += " | " + viewModel.Source;
					SetText(_titleView, title, viewModel.Culture);
					_titleView.Selected = true;
				}
				// The revision label is shown unless hiding was requested or there is no key.
				// Strings come from the report culture's message set, with fallbacks such as
				// "#{0}" filled with the serial when a string is missing.
				if (!hideRevision && viewModel.RevisionKey is {} key) {
					using (var localizedResource = CoreMessages.Generic(viewModel.Culture)) {
						var strs = localizedResource.RootMessageStringSet;
						if (key.IsCancellation)
							SetText(_revisionView, strs.GetString("SerialCancel") ?? "-", viewModel.Culture);
						else SetText(_revisionView, string.Format(
							viewModel.Culture, strs.GetString(key.IsFinalRevision ? "SerialFinal" : "Serial") ?? "#{0}", key.Serial
						), viewModel.Culture);
						// The title background shape changes with whether a revision label sits
						// beside it.
						_titleView?.SetBackgroundResource(Resource.Drawable.shape_rounded_op);
					}
				}
				else {
					SetText(_revisionView, null, viewModel.Culture);
					_titleView?.SetBackgroundResource(Resource.Drawable.shape_rounded);
				}

				// The first property of the report is its key property, and the rest go to the
				// property list.
				var mainProp = viewModel.Properties.FirstOrDefault();
				var props = viewModel.Properties.Skip(1);
				SetView(
					mainProp?.Severity ?? -1f,
					new(viewModel.Location, viewModel.Culture),
					new(viewModel.Predicate, viewModel.Culture),
					new(viewModel.Time, viewModel.Culture), viewModel.TimeZone,
					new(mainProp, viewModel.Culture), props.Select(i => new Localized<ReportViewModelProperty>(i, viewModel.Culture))
				);
			}
		}

		sealed class OngoingReportViewHolder : ReportViewHolder {
			readonly TextView _idView;
			public OngoingReportViewHolder(Overview fragment, View itemView) : base(fragment, itemView) {
				_idView = itemView.FindViewById<TextView>(Resource.Id.report_id_view);
			}

			protected override void Dispose(bool disposing) {
				base.Dispose(disposing);
				if (disposing) {
					_idView.Dispose();
				}
			}

			public override void SetViewModel(ReportViewModel viewModel, bool hideRevision = false) {
				// Ongoing cards also hide revisions that ShouldHideRevision rejects, even when the
				// caller did not ask to hide them.
				base.SetViewModel(viewModel, hideRevision || ShouldHideRevision(viewModel.RevisionKey));
				// The id view is always passed null here, so it stays hidden.
				SetText(_idView, null, viewModel.Culture);
			}
		}

		/// <summary>
		/// Card for a unit. It shows the unit's latest report, and tapping its revision label
		/// toggles the unit's full history list.
		/// </summary>
		sealed class ReportUnitViewHolder : ReportViewHolder {
			readonly LinearLayout _unitReport;
			readonly RecyclerView _subListView;
			readonly HistoryReportListAdapter _listAdapter;

			public ReportUnitViewHolder(Overview fragment, View itemView) : base(fragment, itemView) {
				_unitReport = itemView.FindViewById<LinearLayout>(Resource.Id.report_unit_report);
				_revisionView.Click += OnRevisionViewClicked;
				_subListView = itemView.FindViewById<RecyclerView>(Resource.Id.report_unit_history_list_view);
				_subListView.SetAdapter(_listAdapter = new(fragment));
			}

			protected override void Dispose(bool disposing) {
				base.Dispose(disposing);
				if (disposing) {
					_subListView.Dispose();
					_unitReport.Dispose();
					_listAdapter.Dispose();
				}
			}

			protected override View ReportView => _unitReport;

			void OnRevisionViewClicked(object sender, EventArgs e) {
				if (_subListView.Visibility == ViewStates.Visible)
					_subListView.Visibility = ViewStates.Gone;
				else _subListView.Visibility = ViewStates.Visible;
			}

			public void Set(ReportUnit e) {
				lock (e) {
					// The revision label is hidden only when the latest revision gives nothing to
					// show and the unit holds at most one report.
					SetViewModel(e.LatestReport, ShouldHideRevision(e.LatestReport.RevisionKey) && e.Count <= 1);
					_listAdapter.Set(e);
				}
				// A recycled holder may still have its history expanded, so each bind collapses
				// it.
				_subListView.Visibility = ViewStates.Gone;
			}
		}

		sealed class HistoryReportViewHolder : ReportViewHolder {
			public HistoryReportViewHolder(Overview fragment, View itemView) : base(fragment, itemView) { }
			protected override bool UseShortTimeFormat => true;
			protected override void SetView(
				float mainSeverity,
				Localized<string> location,
				Localized<string> predicate,
				Localized<DateTimeOffset?> time, TimeZoneInfo timeZone,
				Localized<ReportViewModelProperty> keyProp,
				IEnumerable<Localized<ReportViewModelProperty>> props
			) {
				base.SetView(
					mainSeverity,
					location, predicate,
					time, timeZone,
					keyProp, props
				);
				// Without a key property, the revision label gets weight 3 instead of 1, so it
				// fills the row space the key block would otherwise take.
				if (_revisionView.LayoutParameters is LinearLayout.LayoutParams lp)
					lp.Weight = keyProp.Value == null ? 3 : 1;
			}
		}
	}
}
