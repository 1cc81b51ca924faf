/*
 * Tracks how many nodes use each downloader. Constructing a node with a non-null downloader
 * atomically increments its activeCount, and Release decrements it. A copied struct shares that
 * downloader, so releasing both copies decrements twice.
 */
using System.Threading;

namespace Geometry {
	public record struct TileNode<T> where T : FileDownloader {
		public T Downloader { get; private set; }
		public TileKey Key { get; internal set; }

		internal TileNode(T downloader, TileKey key) {
			Downloader = downloader;
			Key = key;
			if (downloader != null) {
				Interlocked.Increment(ref downloader.activeCount);
			}
		}

		internal readonly void Release() {
			T downloader = Downloader;
			if (downloader != null) {
				Interlocked.Decrement(ref downloader.activeCount);
			}
		}
	}
}
