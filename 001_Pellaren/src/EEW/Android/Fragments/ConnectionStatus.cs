/*
 * Shows one row per source worker from the bound service, with its connection state, error count
 * and a start/stop button, and lets the user inspect, report or dismiss errors. The fragment
 * subscribes to the activity's ServiceBinded event while its view exists, and builds a ListAdapter
 * once a non-null service arrives. The adapter keeps a sorted snapshot of the service's status
 * map. Each ConnectionStatusViewHolder listens to one WorkerStatus at a time and refreshes its
 * views on the UI thread when that status or its exception list changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Button;
using Google.Android.Material.Dialog;
using Google.Android.Material.Divider;
using WorkerStatus = Pellaren.EEW.Core.WorkerStatus;

namespace Pellaren.EEW.Android.Fragments {
	[Register("world.pellaren.eew.fragments.ConnectionStatus")]
	sealed class ConnectionStatus : Fragment {
		MainActivity _activity;
		WorkerService _service;
		RecyclerView _list;
		MaterialDividerItemDecoration _decor;
		ListAdapter _listAdapter;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			_activity = (MainActivity)Activity;
			var view = inflater.Inflate(Resource.Layout.fragment_connection_status, container, false);
			_list = view.FindViewById<RecyclerView>(Resource.Id.connection_status_list);
			_decor = new MaterialDividerItemDecoration(Context, (int)Orientation.Vertical);
			_list.AddItemDecoration(_decor);
			// Subscribed here and removed in OnDestroyView, so a recreated view never gets a
			// second handler and a destroyed view gets no adapter.
			_activity.ServiceBinded += OnServiceBinded;
			return view;
		}

		public override void OnDestroyView() {
			_activity.ServiceBinded -= OnServiceBinded;
			// The adapter is released whenever one was created, even if the service has since been
			// reported null.
			if (_listAdapter != null) {
				_service = null;
				_list.SetAdapter(null);
				_listAdapter?.Dispose();
				_listAdapter = null;
			}
			base.OnDestroyView();
		}

		/// <summary>
		/// Disposing releases the managed wrappers of the views and adapter this fragment created.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (disposing) {
				_list?.Dispose();
				_decor?.Dispose();
				_listAdapter?.Dispose();
			}
		}

		public void OnServiceBinded(WorkerService service) {
			_service = service;
			// A null service clears _service but leaves any existing adapter attached; its rows
			// still call into _service on click.
			if (service == null) return;
			_list.SetAdapter(_listAdapter = new ListAdapter(this, _service.Status));
		}

		sealed class ListAdapter : RecyclerView.Adapter {
			readonly ConnectionStatus _fragment;
			readonly KeyValuePair<ISourceWorker, WorkerStatus>[] _list;

			public ListAdapter(ConnectionStatus fragment, IReadOnlyDictionary<ISourceWorker, WorkerStatus> status) {
				_fragment = fragment;
				// The map is copied once into an array ordered by the worker's assembly-qualified
				// type name, so entries added to the map later do not appear until a new adapter
				// is built. OrderBy is stable, so workers of the same type keep the map's
				// enumeration order.
				_list = [.. status.OrderBy(i => i.Key.GetType().AssemblyQualifiedName)];
			}

			public override int ItemCount => _list.Length;

			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
				if (holder is not ConnectionStatusViewHolder conn) return;
				var (worker, status) = _list[position];
				conn.Set(worker, status);
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) {
				return new ConnectionStatusViewHolder(
					_fragment,
					_fragment.LayoutInflater.Inflate(Resource.Layout.fragment_connection_status_entry, parent, false)
				);
			}

			/// <summary>
			/// Detaches the recycled holder from its status so an off-screen row stops reacting to
			/// change events.
			/// </summary>
			public override void OnViewRecycled(Java.Lang.Object holder) {
				base.OnViewRecycled(holder);
				if (holder is not ConnectionStatusViewHolder conn) return;
				conn.OnRecycled();
			}
		}

		sealed class ConnectionStatusViewHolder : RecyclerView.ViewHolder {
			readonly ConnectionStatus _fragment;
			readonly TextView _workerNameView;
			readonly MaterialButton _statusButton;
			readonly MaterialButton _errorButton;
			readonly MaterialButton _primaryActionButton;

			ISourceWorker _worker;
			WorkerStatus _status;
			/// <summary>
			/// The handlers are built once and kept in fields so the same delegate instances can be
			/// both added and removed; a fresh lambda on each subscription could never be
			/// unsubscribed.
			/// </summary>
			readonly PropertyChangedEventHandler _propertyChangedHandler;
			readonly NotifyCollectionChangedEventHandler _exceptionChangedHandler;

			public ConnectionStatusViewHolder(ConnectionStatus fragment, View itemView) : base(itemView) {
				_fragment = fragment;
				_workerNameView = itemView.FindViewById<TextView>(Resource.Id.worker_status_item_name_text);
				_statusButton = itemView.FindViewById<MaterialButton>(Resource.Id.worker_status_item_status);
				_statusButton.Click += OnStatusButtonClick;
				_errorButton = itemView.FindViewById<MaterialButton>(Resource.Id.worker_status_item_error);
				_errorButton.Click += OnErrorButtonClick;
				_primaryActionButton = itemView.FindViewById<MaterialButton>(Resource.Id.worker_status_item_primary_action);
				_primaryActionButton.Click += OnPrimaryActionButtonClick;

				// Change events are marshalled onto the UI thread before any view is touched.
				_propertyChangedHandler = (sender, e) =>
					_fragment.Activity.RunOnUiThread(() => OnStatusChanged(e));
				_exceptionChangedHandler = (sender, e) =>
					_fragment.Activity.RunOnUiThread(() => UpdateExceptions());
			}

			protected override void Dispose(bool disposing) {
				base.Dispose(disposing);
				if (disposing) {
					_workerNameView?.Dispose();
					_statusButton?.Dispose();
					_errorButton?.Dispose();
					_primaryActionButton?.Dispose();
				}
			}

			public void OnRecycled() {
				if (_status != null) {
					_status.PropertyChanged -= _propertyChangedHandler;
					if (_status.Exceptions is INotifyCollectionChanged ncc) {
						ncc.CollectionChanged -= _exceptionChangedHandler;
					}
				}
			}

			public void Set(ISourceWorker worker, WorkerStatus status) {
				// Detaches from the previously bound status first, so a reused holder never
				// listens to two statuses at once.
				OnRecycled();
				_worker = worker;
				_status = status;
				status.PropertyChanged += _propertyChangedHandler;
				if (_status.Exceptions is INotifyCollectionChanged ncc) {
					ncc.CollectionChanged += _exceptionChangedHandler;
				}
				var culture = SharedCultures.CurrentUICulture;
				// GetName receives the culture by reference and may change it; the text view's
				// locale is then set to whatever culture the name ended up in.
				_workerNameView.Text = worker.GetName(ref culture);
				SharedSettings.Instance.SetLocale(_workerNameView, culture);
				UpdateIsWorking();
				UpdateExceptions();
			}

			void OnStatusChanged(PropertyChangedEventArgs e) {
				// A change to IsWorking also flips the primary button label; any other property
				// change only refreshes the status button.
				if (e.PropertyName == "IsWorking") {
					UpdateIsWorking();
				}
				else {
					UpdateStatus();
				}
			}

			void UpdateIsWorking() {
				_primaryActionButton.SetText(_status.IsWorking
					? Resource.String.worker_action_stop
					: Resource.String.worker_action_start);
				UpdateStatus();
			}

			/// <summary>
			/// Four states: working and connected shows connected, working and not connected shows
			/// connecting, stopped with a fatal exception shows error, stopped without one shows
			/// offline.
			/// </summary>
			void UpdateStatus() {
				if (_status.IsWorking) {
					if (_status.IsConnected) {
						_statusButton.SetText(Resource.String.connection_status_connected);
						_statusButton.SetIconResource(Resource.Drawable.ic_check);
					}
					else {
						_statusButton.SetText(Resource.String.connection_status_connecting);
						_statusButton.SetIconResource(Resource.Drawable.ic_connecting);
					}
				}
				else {
					if (_status.FatalException != null) {
						_statusButton.SetText(Resource.String.connection_status_error);
						_statusButton.SetIconResource(Resource.Drawable.ic_error);
					}
					else {
						_statusButton.SetText(Resource.String.connection_status_offline);
						_statusButton.SetIconResource(Resource.Drawable.ic_unchecked);
					}
				}
			}

			void UpdateExceptions() {
				var errorCount = _status.Exceptions.Count;
				if (errorCount > 0) {
					_errorButton.Text = errorCount.ToString(SharedCultures.CurrentUICulture);
					_errorButton.Visibility = ViewStates.Visible;
				}
				else {
					// With zero errors the button is hidden (Gone) rather than showing "0".
					_errorButton.Visibility = ViewStates.Gone;
				}
			}

			void OnPrimaryActionButtonClick(object sender, EventArgs e) {
				if (_status.IsWorking) {
					_fragment._service.StopWorker(_worker);
				}
				else {
					_fragment._service.StartWorker(_worker);
				}
			}

			/// <summary>
			/// Follows the same four states as UpdateStatus: a toast for connected or offline, a
			/// dialog with the network exception while connecting if one exists, and a dialog for a
			/// fatal exception.
			/// </summary>
			void OnStatusButtonClick(object sender, EventArgs e) {
				if (_status.IsWorking) {
					if (_status.IsConnected) {
						Toast.MakeText(_fragment.Context, Resource.String.toast_status_already_connected, ToastLength.Short).Show();
					}
					else {
						var ex = _status.NetworkException;
						if (ex != null) {
							using var dialog = new MaterialAlertDialogBuilder(_fragment.Context);
							dialog
								.SetTitle(Resource.String.connection_status_connecting)
								.SetMessage(string.Format(SharedCultures.CurrentUICulture, "{0}\n{1}",
									_fragment.Context.Resources.GetString(Resource.String.connection_status_connecting_desp),
									CrashReporter.DescribeException(ex)
								))
								.SetPositiveButton(global::Android.Resource.String.Ok, (IDialogInterfaceOnClickListener)null)
								.Show();
						}
						else {
							Toast.MakeText(_fragment.Context, Resource.String.toast_status_connecting_no_exception, ToastLength.Short).Show();
						}
					}
				}
				else {
					if (_status.FatalException != null) {
						using var dialog = new MaterialAlertDialogBuilder(_fragment.Context);
						var isClientException = IsClientException(_status.FatalException);
						dialog
							.SetTitle(Resource.String.connection_status_error)
							.SetMessage(string.Format(SharedCultures.CurrentUICulture, "{0}\n{1}",
								_fragment.Context.Resources.GetString(isClientException ? Resource.String.connection_status_error_client : Resource.String.connection_status_error_desp),
								CrashReporter.DescribeException(_status.FatalException)
							))
							.SetNeutralButton(global::Android.Resource.String.Cancel, (IDialogInterfaceOnClickListener)null);
						// The report button is left out when the fatal error counts as a client
						// exception, so those are never sent through CrashReporter from here.
						if (!isClientException) dialog
							.SetPositiveButton(Resource.String.connection_status_report, OnReportFatalException);
						dialog
							.SetNegativeButton(Resource.String.connection_status_dismiss, OnDismissFatalException)
							.Show();
					}
					else {
						Toast.MakeText(_fragment.Context, Resource.String.toast_status_offline, ToastLength.Short).Show();
					}
				}
			}

			/// <summary>
			/// Reads FatalException again instead of relying on the dialog's state, since it may
			/// have been cleared after the dialog opened.
			/// </summary>
			void OnReportFatalException(object sender, DialogClickEventArgs e) {
				var ex = _status?.FatalException;
				if (ex == null) return;
				CrashReporter.Send(ex);
				OnDismissFatalException(sender, e);
			}

			void OnDismissFatalException(object sender, DialogClickEventArgs e) {
				var s = _status;
				if (s == null) return;
				// Checked before FatalException is cleared below; after clearing, the check would
				// see null.
				if (!IsClientException(_status.FatalException))
					NoticeIfNewVersion();
				// With the worker stopped and no fatal exception, the next UpdateStatus shows
				// offline.
				s.FatalException = null;
			}

			void OnErrorButtonClick(object sender, EventArgs e) {
				using var dialog = new MaterialAlertDialogBuilder(_fragment.Context);
				dialog
					.SetTitle(string.Format(SharedCultures.CurrentUICulture, _fragment.Resources.GetString(Resource.String.connection_status_errors), _status.Exceptions.Count))
					.SetMessage(string.Join('\n', _status.Exceptions.Select(CrashReporter.DescribeException)))
					.SetPositiveButton(Resource.String.connection_status_report, OnReportExceptions)
					.SetNeutralButton(global::Android.Resource.String.Cancel, (IDialogInterfaceOnClickListener)null)
					.SetNegativeButton(Resource.String.connection_status_dismiss, OnDismissExceptions)
					.Show();
			}

			void OnReportExceptions(object sender, DialogClickEventArgs e) {
				var s = _status;
				if (s == null) return;
				// All collected exceptions are sent together as one AggregateException, then the
				// list is cleared through the dismiss path.
				CrashReporter.Send(new AggregateException(s.Exceptions));
				OnDismissExceptions(sender, e);
			}

			void OnDismissExceptions(object sender, DialogClickEventArgs e) {
				var s = _status;
				if (s == null) return;
				s.Exceptions.Clear();
				NoticeIfNewVersion();
			}

			void NoticeIfNewVersion() {
				var newVersion = SharedSettings.Instance.NewVersionName;
				// A null version name means no prompt.
				if (newVersion == null) return;
				using var dialog = new MaterialAlertDialogBuilder(_fragment.Context);
				dialog
					.SetMessage(string.Format(SharedCultures.CurrentUICulture,
						_fragment.Resources.GetString(Resource.String.toast_client_new_version_prompt), newVersion
					))
					.SetPositiveButton(global::Android.Resource.String.Ok, (IDialogInterfaceOnClickListener)null)
					.Show();
			}

			/// <summary>
			/// Recursive: an AggregateException counts as client only when every inner exception
			/// does, e.g. two SourceWorkerClientExceptions give true, but one of them plus an
			/// IOException gives false. An aggregate with no inner exceptions counts as client,
			/// because All is true on an empty sequence.
			/// </summary>
			bool IsClientException(Exception ex) {
				return ex is SourceWorkerClientException || (ex is AggregateException aggregate && aggregate.InnerExceptions.All(IsClientException));
			}
		}
	}
}
