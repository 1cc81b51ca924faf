using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Pellaren.EEW.Core.Map {
	/// <summary>
	/// The abstract class for map tile cache manager.
	/// </summary>
	/// <typeparam name="T">The type of bitmap holders.</typeparam>
	public abstract class MapTileCacheManager<T> : IDisposable where T : MapTileBitmapHolder {
		private int m_extraCachedZoomLevel = 2; // Used by the ExtraCachedZoomLevel property
		/// <summary>
		/// The additional count of zoom levels cached.
		/// </summary>
		public int ExtraCachedZoomLevel {
			get { return m_extraCachedZoomLevel; }
		} // Default: 2
		private int m_maximumConcurrency = 4; // Used by the MaximumConcurrency property
		/// <summary>
		/// The maximum concurrency of bitmap loading.
		/// </summary>
		public int MaximumConcurrency {
			get { return m_maximumConcurrency; }
		} // Default: 4

		/// <summary>
		/// The event invoked when the content of any tile has been fully loaded.
		/// </summary>
		public event Action Updated;

		/// <summary>
		/// Counts loads that are running plus those waiting in _queue, because EnqueueTask
		/// increments before it chooses. Fast-path loads are never counted.
		/// </summary>
		private int _activeTaskCount;
		private readonly LinkedList<T> _queue = new();
		private readonly HttpClient _httpClient = new() { Timeout = TimeSpan.FromSeconds(10) };
		/// <summary>
		/// Runs on a thread-pool thread after any load ends. A finished full load hands its slot to
		/// the head of the queue. That item's count was taken when it was queued, so nothing is
		/// incremented here.
		/// </summary>
		private void OnTileLoaded(T bitmapHolder, Task task, bool isFastPath) {
			if (!isFastPath) {
				Interlocked.Decrement(ref _activeTaskCount);
				lock (_queue) {
					var node = _queue.First;
					if (node is not null) {
						StartBitmapLoadingTask(node.Value);
						_queue.RemoveFirst();
					}
				}
			}

			if (task.IsFaulted) {
				// Reading Exception marks the fault as observed, so it is not raised later as an
				// unobserved task exception.
				_ = task.Exception;
				OnTileFaulted(bitmapHolder);
			}
			else {
				Updated?.Invoke();
			}
		}

		/// <summary>
		/// Drops every active tile that maps to this holder, including wrapped copies across the
		/// date line. The holder also leaves the cache, so the next LoadTile of that index creates
		/// a new one and tries again.
		/// </summary>
		private void OnTileFaulted(T bitmapHolder) {
			lock (m_activeTiles) {
				for (int i = m_activeTiles.Count - 1; i >= 0; i--) {
					var tile = m_activeTiles[i];
					if (!ReferenceEquals(tile.BitmapHolder, bitmapHolder)) continue;
					OnTileDestroyed(tile);
					m_activeTiles.RemoveAt(i);
				}
				bitmapHolder.Dispose();
				if (_cache.TryGetValue(bitmapHolder.Index, out var current) && ReferenceEquals(current, bitmapHolder))
					_cache.Remove(bitmapHolder.Index);
			}
		}

		private void EnqueueTask(T bitmapHolder) {
			// A non-null task from LoadFastPath bypasses both the concurrency limit and the
			// counter.
			var fastPathTask = bitmapHolder.LoadFastPath(GetCacheFilePath(bitmapHolder.Index));
			if (fastPathTask is not null) {
				AddContinuation(bitmapHolder, fastPathTask, isFastPath: true);
				return;
			}

			// With the default limit of 4, a fifth load started before any finishes goes to the
			// queue.
			lock (_queue) {
				if (Interlocked.Increment(ref _activeTaskCount) <= MaximumConcurrency)
					StartBitmapLoadingTask(bitmapHolder);
				else _queue.AddLast(bitmapHolder);
			}
		}

		private void StartBitmapLoadingTask(T bitmapHolder) {
			var task = bitmapHolder.Load(GetCacheFilePath(bitmapHolder.Index), _httpClient);
			AddContinuation(bitmapHolder, task);
		}

		private void AddContinuation(T bitmapHolder, Task task, bool isFastPath = false) {
			// TaskContinuationOptions.None also fires for faulted and cancelled tasks, so
			// OnTileLoaded sees every outcome.
			task.ContinueWith(task => OnTileLoaded(bitmapHolder, task, isFastPath), CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
		}

		/// <summary>
		/// Creates a bitmap holder for the given tile index. Called by <see cref="LoadTile"/> when a tile is not cached.
		/// </summary>
		/// <param name="index">The index of the requested tile.</param>
		/// <returns>The newly created bitmap holder.</returns>
		protected abstract T CreateBitmapHolder(MapTileIndex index);
		/// <summary>
		/// Gets the cache file path from a specified <see cref="MapTileIndex"/>. Called by <see cref="EnqueueTask"/> and <see cref="StartBitmapLoadingTask"/>.
		/// </summary>
		/// <param name="index">The (normalized) index of the requested tile.</param>
		/// <returns>The cache file path.</returns>
		protected abstract string GetCacheFilePath(MapTileIndex index);

		/// <summary>
		/// Keyed by normalized index, so tiles that repeat horizontally share one holder and one
		/// download.
		/// </summary>
		private readonly Dictionary<MapTileIndex, T> _cache = new();
		/// <summary>
		/// The collection of currently active tiles, ordered by zoom level (ascending), Y (ascending) and X (ascending).
		/// </summary>
		public IReadOnlyList<MapTile<T>> ActiveTiles { get { return m_activeTiles; } }
		/// <summary>
		/// Must stay sorted by TileZOrderComparer because every lookup is a binary search. It is
		/// also the lock for the tiles and the cache.
		/// </summary>
		private readonly List<MapTile<T>> m_activeTiles = [];

		/// <summary>
		/// Keys are gathered here first because _cache cannot change while it is enumerated.
		/// </summary>
		private readonly List<MapTileIndex> _collectList = [];

		/// <summary>
		/// Shared search key whose Index each lookup overwrites, so it is used only while
		/// m_activeTiles is locked.
		/// </summary>
		private MapTile<T> _dummyTile;

		/// <summary>
		/// Initiates a new instance of <see cref="MapTileCacheManager{T}"/>.
		/// </summary>
		protected MapTileCacheManager() {
			_dummyTile = new(null, default);
			_httpClient.DefaultRequestHeaders.UserAgent.ParseAdd(SharedSettings.UserAgent);
		}

		/// <inheritdoc/>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Allows an object to try to free resources and perform other cleanup operations before it's reclaimed by garbage collection.
		/// </summary>
		/// <param name="disposing"><see langword="true"/> if called from <see cref="Dispose()"/>; otherwise, <see langword="false"/> if called from destructor.</param>
		protected virtual void Dispose(bool disposing) {
			_httpClient.Dispose();
			lock (m_activeTiles) {
				foreach (var kvp in _cache) {
					kvp.Value.Dispose();
				}
				m_activeTiles.Clear();
				_cache.Clear();
			}
		}

		/// <summary>
		/// Finds a tile that its boundary covers the given index.
		/// </summary>
		/// <param name="index">The index to search.</param>
		/// <param name="readyOnly">Whether only bitmaps that is ready for drawing is searched.</param>
		/// <returns>The tile found, or <see langword="null"/> if no valid tile is found.</returns>
		public MapTile<T>? FindTile(MapTileIndex index, bool readyOnly = true) {
			lock (m_activeTiles) {
				// Walks from the requested level down to the coarsest cached one, so the finest
				// covering tile wins. Example: (5, 3, 4) floors to (2, 1, 3) at level 3.
				for (int l = Math.Max(0, index.Z); l >= Math.Max(0, (_a.Z - ExtraCachedZoomLevel)); l--) {
					_dummyTile.Index = index.ZoomToLevel(l, Math.Floor);
					int argIndex = m_activeTiles.BinarySearch(_dummyTile, TileZOrderComparer.Instance);
					if (argIndex < 0) continue;
					var tile = m_activeTiles[argIndex];
					// An unloaded tile is skipped so that a coarser loaded one can stand in.
					if (readyOnly && !tile.BitmapHolder.Loaded) continue;
					return tile;
				}
			}
			return null;
		}

		private MapTileIndex _a, _b;
		/// <summary>
		/// Moves the track region.
		/// </summary>
		/// <param name="a">The corner A. X and Y must be smaller than those of corner B.</param>
		/// <param name="b">The corner B. X and Y must be larger than those of corner A.</param>
		/// <exception cref="ArgumentException"/>
		public void MoveTo(MapTileIndex a, MapTileIndex b) {
			if (a.Z != b.Z) throw new ArgumentException("Mismatched Z index.");
			if (a.X >= b.X || a.Y >= b.Y) throw new ArgumentException("Incorrect relative X/Y index.");

			lock (m_activeTiles) {
				// Unloading compares against the old corners, so it must run before _a and _b are
				// replaced.
				UnloadTiles(a, b);
				_a = a;
				_b = b;
				LoadTiles(a, b);
				// Runs after LoadTiles so that holders picked up again stay cached.
				CollectCache();
			}
		}

		private void CollectCache() {
			foreach (var kvp in _cache) {
				var holder = kvp.Value;
				if (holder._refCount > 0) continue;
				holder.Dispose();
				_collectList.Add(kvp.Key);
			}
			foreach (var index in _collectList) {
				_cache.Remove(index);
			}
			_collectList.Clear();
		}

		private void LoadTiles(MapTileIndex a, MapTileIndex b) {
			// Covers the current level and up to ExtraCachedZoomLevel coarser ones, never below 0.
			// At Z = 5 that is levels 3, 4 and 5.
			for (int l = Math.Max(0, a.Z - ExtraCachedZoomLevel); l <= Math.Max(0, a.Z); l++) {
				var a_l = a.ZoomToLevel(l, Math.Floor);
				// Corner A floors and corner B ceils, so coarser levels cover the whole region,
				// with B exclusive. Example: X = 9 at level 5 gives 9 / 32 * 8 = 2.25, ceiled to
				// 3.
				var b_l = b.ZoomToLevel(l, Math.Ceiling);
				for (int x = a_l.X; x < b_l.X; x++) {
					for (int y = a_l.Y; y < b_l.Y; y++) {
						// Indices stay unnormalized, so a tile past the date line keeps its own
						// position while it shares the cached holder.
						LoadTile(new MapTileIndex(x, y, l));
					}
				}
			}
		}
		/// <summary>
		/// Called when a tile is newly created.
		/// </summary>
		/// <param name="tile">The tile created.</param>
		protected virtual void OnTileCreated(MapTile<T> tile) { }
		private void LoadTile(MapTileIndex index) {
			_dummyTile.Index = index;
			int argIndex = m_activeTiles.BinarySearch(_dummyTile, TileZOrderComparer.Instance);
			if (argIndex >= 0) return;
			var normalizedIndex = index.Normalized();
			if (!_cache.TryGetValue(normalizedIndex, out var holder)) {
				holder = CreateBitmapHolder(normalizedIndex);
				EnqueueTask(holder);
				// OnTileFaulted takes the same lock that MoveTo holds, so a quick failure cannot
				// remove this entry before it is added.
				_cache.Add(normalizedIndex, holder);
			}
			var tile = new MapTile<T>(holder, index);
			m_activeTiles.Insert(~argIndex, tile);
			OnTileCreated(tile);
		}

		private sealed class TileZOrderComparer : IComparer<MapTile<T>> {
			public static int Compare(MapTileIndex a, MapTileIndex b) {
				int h = a.Z.CompareTo(b.Z);
				if (h != 0) return h;
				h = a.Y.CompareTo(b.Y);
				if (h != 0) return h;
				return a.X.CompareTo(b.X);
			}
			public int Compare(MapTile<T> x, MapTile<T> y) {
				return Compare(x.Index, y.Index);
			}

			public static readonly TileZOrderComparer Instance = new();
		}

		private void UnloadTiles(MapTileIndex a, MapTileIndex b) {
			if (a.Z != _a.Z) {
				// When zooming in, this drops coarse levels that fell out of range. From Z 5 to 7
				// with 2 extra levels, levels 3 and 4 go.
				for (int l = _a.Z - ExtraCachedZoomLevel; l < a.Z - ExtraCachedZoomLevel; l++) {
					UnloadTilesAtZoomLevel(l);
				}
				// When zooming out, this drops the levels finer than the new one.
				for (int l = a.Z + 1; l <= _a.Z; l++) {
					UnloadTilesAtZoomLevel(l);
				}
			}
			if (a.X > _a.X) {
				// Steps from finest to coarsest and stops once the edge no longer moves, since
				// coarser levels move even less. Each strip runs from the old edge to the new one
				// across the old full height.
				for (int l = Math.Max(0, a.Z); l >= Math.Max(0, (a.Z - ExtraCachedZoomLevel)); l--) {
					var a_l = _a.ZoomToLevel(l, Math.Floor);
					var b_l = _b.ZoomToLevel(l, Math.Ceiling);
					var na_l = a.ZoomToLevel(l, Math.Floor);
					if (a_l.X == na_l.X) break;
					UnloadTilesInRegion(a_l.X, a_l.Y, na_l.X, b_l.Y, l);
				}
			}
			if (b.X < _b.X) {
				for (int l = Math.Max(0, a.Z); l >= Math.Max(0, (a.Z - ExtraCachedZoomLevel)); l--) {
					var a_l = _a.ZoomToLevel(l, Math.Floor);
					var b_l = _b.ZoomToLevel(l, Math.Ceiling);
					var nb_l = b.ZoomToLevel(l, Math.Ceiling);
					if (b_l.X == nb_l.X) break;
					UnloadTilesInRegion(nb_l.X, a_l.Y, b_l.X, b_l.Y, l);
				}
			}
			if (a.Y > _a.Y) {
				for (int l = Math.Max(0, a.Z); l >= Math.Max(0, (a.Z - ExtraCachedZoomLevel)); l--) {
					var a_l = _a.ZoomToLevel(l, Math.Floor);
					var b_l = _b.ZoomToLevel(l, Math.Ceiling);
					var na_l = a.ZoomToLevel(l, Math.Floor);
					if (a_l.Y == na_l.Y) break;
					UnloadTilesInRegion(a_l.X, a_l.Y, b_l.X, na_l.Y, l);
				}
			}
			if (b.Y < _b.Y) {
				for (int l = Math.Max(0, a.Z); l >= Math.Max(0, (a.Z - ExtraCachedZoomLevel)); l--) {
					var a_l = _a.ZoomToLevel(l, Math.Floor);
					var b_l = _b.ZoomToLevel(l, Math.Ceiling);
					var nb_l = b.ZoomToLevel(l, Math.Ceiling);
					if (b_l.Y == nb_l.Y) break;
					UnloadTilesInRegion(a_l.X, nb_l.Y, b_l.X, b_l.Y, l);
				}
			}
		}
		private void UnloadTilesInRegion(int ax, int ay, int bx, int by, int l) {
			for (int x = ax; x < bx; x++) {
				for (int y = ay; y < by; y++) {
					UnloadTile(new MapTileIndex(x, y, l));
				}
			}
		}
		/// <summary>
		/// Sentinel corners at levels l and l + 1 bound level l in the sorted list. The walk runs
		/// backward because each unload removes its entry.
		/// </summary>
		private void UnloadTilesAtZoomLevel(int l) {
			if (l < 0) return;
			_dummyTile.Index = new(int.MinValue, int.MinValue, l);
			int sIndex = m_activeTiles.BinarySearch(_dummyTile, TileZOrderComparer.Instance);
			if (sIndex < 0) sIndex = ~sIndex;
			_dummyTile.Index = new(int.MinValue, int.MinValue, l + 1);
			int eIndex = m_activeTiles.BinarySearch(_dummyTile, TileZOrderComparer.Instance);
			if (eIndex < 0) eIndex = ~eIndex;
			for (int i = eIndex - 1; i >= sIndex; i--) {
				UnloadTile(m_activeTiles[i].Index);
			}
		}

		private void UnloadTile(MapTileIndex index) {
			_dummyTile.Index = index;
			int argIndex = m_activeTiles.BinarySearch(_dummyTile, TileZOrderComparer.Instance);
			if (argIndex < 0) return;
			var tile = m_activeTiles[argIndex];
			// Release comes first so that OnTileUnloaded sees the reduced reference count.
			tile.Release();
			OnTileUnloaded(tile);
			OnTileDestroyed(tile);
		}
		private void OnTileUnloaded(MapTile<T> tile) {
			var holder = tile.BitmapHolder;
			// An unreferenced holder still waiting in the queue leaves it and returns the slot it
			// took in EnqueueTask.
			if (holder is not null && holder._refCount <= 0) {
				lock (_queue) {
					if (_queue.Remove(holder))
						Interlocked.Decrement(ref _activeTaskCount);
				}
			}
			// Monitor locks are reentrant, so this does not block under MoveTo's lock.
			lock (m_activeTiles) {
				m_activeTiles.RemoveAt(m_activeTiles.BinarySearch(tile, TileZOrderComparer.Instance));
			}
			Updated?.Invoke();
		}
		/// <summary>
		/// Called when a tile is unloaded.
		/// </summary>
		/// <param name="tile">The tile unloaded.</param>
		protected virtual void OnTileDestroyed(MapTile<T> tile) { }
	}
}
