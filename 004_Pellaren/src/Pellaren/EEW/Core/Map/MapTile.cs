/*
 * Pairs a bitmap holder with a tile index and counts holders in use: constructing a tile
 * atomically increments the holder's reference count.
 */
namespace Pellaren.EEW.Core.Map {
	public record struct MapTile<T> : IEquatable<MapTile<T>> where T : MapTileBitmapHolder {
		private T m_bitmapHolder;
		public T BitmapHolder {
			get => m_bitmapHolder;
			private set => m_bitmapHolder = value;
		}
		private MapTileIndex m_index;
		public MapTileIndex Index {
			get => m_index;
			internal set => m_index = value;
		}

		internal MapTile(T bitmapHolder, MapTileIndex index) {
			BitmapHolder = bitmapHolder;
			Index = index;
			if (bitmapHolder != null) Interlocked.Increment(ref bitmapHolder._refCount);
		}
		/// <summary>
		/// Balances the constructor's increment; a tile whose holder is null changes no count.
		/// </summary>
		internal void Release() {
			var bitmapHolder = BitmapHolder;
			if (bitmapHolder != null) Interlocked.Decrement(ref bitmapHolder._refCount);
		}
	}
}
