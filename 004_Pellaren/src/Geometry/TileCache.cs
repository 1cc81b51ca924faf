using Pellaren.EEW;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Geometry {
	/// <summary>
	/// A cache of tiles around a view area.
	/// </summary>
	/// <typeparam name="T">The type of the values.</typeparam>
	public abstract class TileCache<T> : IDisposable where T : FileDownloader {
		/// <summary>
		/// The number of coarser levels that are loaded along with the view level.
		/// </summary>
		public int LevelCount {
			get => _levelCount;
			set => _levelCount = value;
		}
		private int _levelCount = ConstantHolder.Int976 ^ 569877532;
		/// <summary>
		/// The maximum number of concurrent downloads.
		/// </summary>
		public int MaxConcurrent {
			get => _maxConcurrent;
			set => _maxConcurrent = value;
		}
		private int _maxConcurrent = -267985587 * ConstantHolder.Int816;

		/// <summary>
		/// Occurs when the tiles have changed.
		/// </summary>
		public event Action Changed;

		/// <summary>
		/// Runs on a pool thread after every load, faulted or not. A download (isLocal false) gives
		/// back its slot and starts the oldest queued value. That value already holds the slot it
		/// reserved in LoadValue, so the count is not raised again.
		/// </summary>
		void HandleValueReloaded(T value, Task task, bool isLocal) {
			if (!isLocal) {
				Interlocked.Decrement(ref _currentConcurrency);
				lock (_concBacklog) {
					var node = _concBacklog.First;
					if (node != null) {
						RunLoading(node.Value);
						_concBacklog.RemoveFirst();
					}
				}
			}
			if (task.IsFaulted) {
				// Reading Exception marks the fault as observed. Dropping the value lets the next
				// view update create and request it afresh.
				_ = task.Exception;
				DiscardValue(value);
			}
			else Changed?.Invoke();
			return;
		}
		void DiscardValue(T value) {
			lock (_buffer) {
				// Iterates backwards because several slots whose keys wrap to the same source
				// share one value, and all of them are removed.
				for (int i = _buffer.Count - 1; i >= 0; i--) {
					var slot = _buffer[i];
					if (!ReferenceEquals(slot.Value, value)) continue;
					OnTileRemoved(slot);
					_buffer.RemoveAt(i);
				}
				value.Dispose();
				if (_bufferedValues.TryGetValue(value.Source, out var current) && ReferenceEquals(current, value))
					_bufferedValues.Remove(value.Source);
			}
		}
		void RemoveValueFromBacklogs(TileNode<T> slot) {
			var value = slot.Value;
			// A value still queued with no active slot is dropped from the backlog and releases
			// the slot it reserved.
			if (value != null && value.activeCount <= 0) {
				lock (_concBacklog) {
					if (_concBacklog.Remove(value))
						Interlocked.Decrement(ref _currentConcurrency);
				}
			}
			lock (_buffer) {
				// The lock on _buffer is re-entrant, so this also works when called from SetView,
				// which already holds it.
				_buffer.RemoveAt(_buffer.BinarySearch(slot, TileComparer.Instance));
			}
			Changed?.Invoke();
		}
		void LoadValue(T value) {
			// A non-null task is handled as local: it takes no download slot and frees none when
			// it ends.
			var task = value.StartIfMissing(BuildUrl(value.Source));
			if (task != null) {
				HandleValueReloadedTask(value, task, true);
				return;
			}
			// The increment comes first so the slot is reserved atomically. With MaxConcurrent 4
			// and four running, a fifth value makes the count 5, is queued, and starts when one
			// finishes.
			lock (_concBacklog) {
				if (Interlocked.Increment(ref _currentConcurrency) <= MaxConcurrent) RunLoading(value);
				else _concBacklog.AddLast(value);
			}
		}
		void RunLoading(T value) {
			HandleValueReloadedTask(value, value.StartDownload(BuildUrl(value.Source), _httpClient), false);
		}
		void HandleValueReloadedTask(T value, Task task, bool isLocal = false) {
			// The continuation runs on the default scheduler, so Changed is raised off the calling
			// thread.
			task.ContinueWith(t => HandleValueReloaded(value, t, isLocal), CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
		}

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		protected TileCache() {
			_httpClient = new HttpClient() { Timeout = TimeSpan.FromSeconds(10) };
			_httpClient.DefaultRequestHeaders.UserAgent.ParseAdd(SharedSettings.UserAgent);
		}
		/// <summary>
		/// Disposes this instance.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes this instance.
		/// </summary>
		/// <param name="disposing">
		/// <see langword="true"/> to release both managed and unmanaged resources;
		/// <see langword="false"/> to release only unmanaged resources.
		/// </param>
		protected virtual void Dispose(bool disposing) {
			_httpClient.Dispose();
			lock (_buffer) {
				foreach (var (_, value) in _bufferedValues) value.Dispose();
				_buffer.Clear();
				_bufferedValues.Clear();
			}
		}

		/// <summary>
		/// The buffered tiles.
		/// </summary>
		public IReadOnlyList<TileNode<T>> Tiles => _buffer;

		/// <summary>
		/// Sets the view area.
		/// </summary>
		/// <param name="viewStart">The start index of the view area, inclusive.</param>
		/// <param name="viewEnd">The end index of the view area, exclusive.</param>
		public void SetView(TileKey viewStart, TileKey viewEnd) {
			if (viewStart.Level != viewEnd.Level) throw new ArgumentException("View must be in the same measure.");
			// End is exclusive, so an empty or inverted range is rejected.
			if (viewStart.Column >= viewEnd.Column || viewStart.Row >= viewEnd.Row) throw new ArgumentException("Tile size must be non-negative.");
			lock (_buffer) {
				// ClearBuffer compares against the previous bounds, so it must run before they are
				// replaced. Unused values are swept only after the new slots are in.
				ClearBuffer(viewStart, viewEnd);
				_lastStartIndex = viewStart;
				_lastEndIndex = viewEnd;
				LoadTiles();
				ClearGarbageValues();
			}
		}
		void ClearGarbageValues() {
			foreach (var (key, value) in _bufferedValues) {
				if (value.activeCount <= 0) {
					value.Dispose();
					_valuesToBeRemoved.Add(key);
				}
			}
			// The values to be removed have to be removed after the loop is done
			foreach (var key in _valuesToBeRemoved) {
				_bufferedValues.Remove(key);
			}
			_valuesToBeRemoved.Clear();
		}
		void LoadTiles() {
			// Loads the view level and up to LevelCount coarser levels, never below 0. Start is
			// floored and end ceiled so coarser tiles cover the whole view: columns 5..11 at level
			// 4 become 1..3 at level 2.
			int level = Math.Max(0, _lastStartIndex.Level - LevelCount);
			while (level <= Math.Max(0, _lastStartIndex.Level)) {
				var ns = _lastStartIndex.ConvertToLevel(level, Math.Floor);
				var ne = _lastEndIndex.ConvertToLevel(level, Math.Ceiling);
				int x = ns.Column;
				while (x < ne.Column) {
					int y = ns.Row;
					while (y < ne.Row) {
						var slotIndex = new TileKey(x, y, level);
						LoadSlot(slotIndex);
						y += 1;
					}
					x += 1;
				}
				level += 1;
			}
		}
		void LoadSlot(TileKey index) {
			// _slotQuery is a single shared probe, so searches must run under the _buffer lock, as
			// they do here.
			_slotQuery.Index = index;
			var i = _buffer.BinarySearch(_slotQuery, TileComparer.Instance);
			// A negative result is the complement of the insertion point, so inserting at ~i keeps
			// _buffer sorted for later searches.
			if (i >= 0) return;
			// Values are keyed by the wrapped key, so slots a whole wrap apart share one download.
			var key = index.Wrapped();
			if (!_bufferedValues.TryGetValue(key, out var value)) {
				value = CreateTile(key);
				LoadValue(value);
				_bufferedValues.Add(key, value);
			}
			var slot = new TileNode<T>(value, index);
			_buffer.Insert(~i, slot);
			OnTileAdded(slot);
		}
		/// <summary>
		/// A function that is called whenever a slot has been inserted to the buffer.
		/// </summary>
		/// <param name="slot">The inserted slot.</param>
		protected virtual void OnTileAdded(TileNode<T> slot) { }

		void ClearBuffer(TileKey startIndex, TileKey endIndex) {
			// On a level change, this drops levels outside the new window: coarser ones below it
			// when zooming in, and finer ones above it when zooming out.
			if (startIndex.Level != _lastStartIndex.Level) {
				for (int i = _lastStartIndex.Level - LevelCount; i < startIndex.Level - LevelCount; i++) {
					ClearBufferAtLevel(i);
				}
				for (int i = startIndex.Level + 1; i <= _lastStartIndex.Level; i++) {
					ClearBufferAtLevel(i);
				}
			}
			// For each edge that moved inward, this clears the strip between the old and new edge,
			// from the view level toward coarser ones. Once the snapped edges coincide at one
			// level they coincide at every coarser level, so the loop stops.
			if (startIndex.Column > _lastStartIndex.Column) {
				for (int i = Math.Max(0, startIndex.Level); i >= Math.Max(0, startIndex.Level - LevelCount); i--) {
					var nLast0 = _lastStartIndex.ConvertToLevel(i, Math.Floor);
					var nLast1 = _lastEndIndex.ConvertToLevel(i, Math.Ceiling);
					var n1 = startIndex.ConvertToLevel(i, Math.Floor);
					if (nLast0.Column == n1.Column) break;
					ClearBufferInRange(nLast0.Column, nLast0.Row, n1.Column, nLast1.Row, i);
				}
			}
			if (endIndex.Column < _lastEndIndex.Column) {
				for (int i = Math.Max(0, startIndex.Level); i >= Math.Max(0, startIndex.Level - LevelCount); i--) {
					var n0 = _lastStartIndex.ConvertToLevel(i, Math.Floor);
					var nLast1 = _lastEndIndex.ConvertToLevel(i, Math.Ceiling);
					var nLast2 = endIndex.ConvertToLevel(i, Math.Ceiling);
					if (nLast1.Column == nLast2.Column) break;
					ClearBufferInRange(nLast2.Column, n0.Row, nLast1.Column, nLast1.Row, i);
				}
			}
			if (startIndex.Row > _lastStartIndex.Row) {
				for (int i = Math.Max(0, startIndex.Level); i >= Math.Max(0, startIndex.Level - LevelCount); i--) {
					var n0 = _lastStartIndex.ConvertToLevel(i, Math.Floor);
					var n1 = _lastEndIndex.ConvertToLevel(i, Math.Ceiling);
					var nLast0 = startIndex.ConvertToLevel(i, Math.Floor);
					if (n0.Row == nLast0.Row) break;
					ClearBufferInRange(n0.Column, n0.Row, n1.Column, nLast0.Row, i);
				}
			}
			if (endIndex.Row < _lastEndIndex.Row) {
				for (int i = Math.Max(0, startIndex.Level); i >= Math.Max(0, startIndex.Level - LevelCount); i--) {
					var n0 = _lastStartIndex.ConvertToLevel(i, Math.Floor);
					var n1 = _lastEndIndex.ConvertToLevel(i, Math.Ceiling);
					var nLast1 = endIndex.ConvertToLevel(i, Math.Ceiling);
					if (n1.Row == nLast1.Row) break;
					ClearBufferInRange(n0.Column, nLast1.Row, n1.Column, n1.Row, i);
				}
			}
		}
		void ClearBufferInRange(int x0, int y0, int x1, int y1, int level) {
			for (int x = x0; x < x1; x++) {
				for (int y = y0; y < y1; y++) {
					var slotIndex = new TileKey(x, y, level);
					ClearBufferAtSlot(slotIndex);
				}
			}
		}
		void ClearBufferAtLevel(int level) {
			if (level < 0) return;
			_slotQuery.Index = new TileKey(int.MinValue, int.MinValue, level);
			var i = _buffer.BinarySearch(_slotQuery, TileComparer.Instance);
			if (i < 0) i = ~i;                       // begin index: first index in this level
			                                         // upper bound: first index in the next level
			_slotQuery.Index = new TileKey(int.MinValue, int.MinValue, level + 1);
			var j = _buffer.BinarySearch(_slotQuery, TileComparer.Instance);
			if (j < 0) j = ~j;                       // end index
			for (int k = j - 1; k >= i; k--) {       // iterate backwards since items can be removed
				var slotIndex = _buffer[k].Index;
				ClearBufferAtSlot(slotIndex);
			}
		}
		void ClearBufferAtSlot(TileKey index) {
			_slotQuery.Index = index;
			var i = _buffer.BinarySearch(_slotQuery, TileComparer.Instance);
			if (i < 0) return;
			var slot = _buffer[i];
			slot.Unload();
			RemoveValueFromBacklogs(slot);
			OnTileRemoved(slot);
		}
		/// <summary>
		/// A function that is called whenever a slot has been removed from the buffer.
		/// </summary>
		/// <param name="slot">The removed slot.</param>
		protected virtual void OnTileRemoved(TileNode<T> slot) { }

		/// <summary>
		/// Level is the primary key, so each level's slots are contiguous, which ClearBufferAtLevel
		/// relies on.
		/// </summary>
		sealed class TileComparer : IComparer<TileNode<T>> {
			public static readonly TileComparer Instance = new TileComparer();
			public static int CompareKeys(TileKey x, TileKey y) {
				int c = x.Level.CompareTo(y.Level);
				if (c != 0) return c;
				c = x.Row.CompareTo(y.Row);
				if (c != 0) return c;
				return x.Column.CompareTo(y.Column);
			}
			public int Compare(TileNode<T> x, TileNode<T> y) {
				return CompareKeys(x.Index, y.Index);
			}
		}

		/// <summary>
		/// The buffered slots.
		/// </summary>
		readonly List<TileNode<T>> _buffer = [];
		/// <summary>
		/// The buffered values.
		/// </summary>
		readonly Dictionary<TileKey, T> _bufferedValues = [];

		/// <summary>
		/// The <c>HttpClient</c> instance.
		/// </summary>
		readonly HttpClient _httpClient;

		/// <summary>
		/// The query slot.
		/// </summary>
		readonly TileNode<T> _slotQuery = new TileNode<T>(default, default);

		/// <summary>
		/// The download backlog.
		/// </summary>
		readonly LinkedList<T> _concBacklog = new LinkedList<T>();
		/// <summary>
		/// The values to be removed.
		/// </summary>
		readonly List<TileKey> _valuesToBeRemoved = [];

		/// <summary>
		/// Creates a new tile.
		/// </summary>
		/// <param name="key">The wrapped key of the tile.</param>
		/// <returns>The new tile.</returns>
		protected abstract T CreateTile(TileKey key);
		/// <summary>
		/// Gets the url of a value.
		/// </summary>
		/// <param name="key">The wrapped key of the tile.</param>
		/// <returns>The url.</returns>
		protected abstract string BuildUrl(TileKey key);

		private TileKey _lastStartIndex, _lastEndIndex;
		private int _currentConcurrency;
	}
}
