/*
 * Loads a tile bitmap from a local file, first downloading it over HTTP when the file is absent.
 * Load runs the download-then-load path on the thread pool, while LoadFastPath loads only an
 * existing file and otherwise returns null without starting work. Both store a fresh cancellation
 * source that Dispose cancels and disposes. Loaded turns true only after the subclass's LoadBitmap
 * completes without throwing. _refCount is adjusted from outside with Interlocked.
 */
using System.Net.Http;

namespace Pellaren.EEW.Core.Map {
	public abstract class MapTileBitmapHolder : IDisposable {
		private CancellationTokenSource? _cts;
		internal int _refCount;

		public MapTileIndex Index { get; }
		public bool Loaded { get; private set; }

		protected MapTileBitmapHolder(MapTileIndex index) {
			Index = index;
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing) {
			if (!disposing) return;
			// Exchange hands the source to only one caller, so concurrent Dispose calls cancel and
			// dispose it at most once.
			var cts = Interlocked.Exchange(ref _cts, null);
			if (cts != null) {
				cts.Cancel();
				cts.Dispose();
			}
		}

		protected abstract Uri GetUri();
		protected abstract Task LoadBitmap(FileInfo file, CancellationToken cancellationToken);
		internal Task? Load(string localFile, HttpClient httpClient) {
			_cts = new();
			return Task.Run(() => LoadAsync(localFile, httpClient, _cts.Token), _cts.Token);
		}
		internal Task? LoadFastPath(string localFile) {
			var file = new FileInfo(localFile);
			if (file.Exists) {
				_cts = new();
				return Task.Run(() => LoadBitmapWrapper(file, _cts.Token), _cts.Token);
			}
			else return null;
		}
		private async Task LoadAsync(string localFile, HttpClient httpClient, CancellationToken cancellationToken) {
			var file = new FileInfo(localFile);
			if (!file.Exists) await DownloadBitmap(httpClient, file, cancellationToken);
			await LoadBitmapWrapper(file, cancellationToken);
		}

		private async Task DownloadBitmap(HttpClient httpClient, FileInfo file, CancellationToken cancellationToken) {
			try {
				var dir = file.Directory;
				if (dir == null)
					throw new IOException("Invalid directory.");
				dir.Create();
				using var response = await httpClient.GetAsync(GetUri(), cancellationToken);
				response.EnsureSuccessStatusCode();
				using var stream = await response.Content.ReadAsStreamAsync(cancellationToken);
				using var outputFile = file.Open(FileMode.Create, FileAccess.ReadWrite);
				await stream.CopyToAsync(outputFile, cancellationToken);
			}
			catch {
				// Removing the partial file on any failure keeps a later load from finding a
				// truncated download and treating it as cached.
				file.Delete();
				throw;
			}
		}

		private async Task LoadBitmapWrapper(FileInfo file, CancellationToken cancellationToken) {
			await LoadBitmap(file, cancellationToken);
			Loaded = true;
		}
	}
}
