/*
 * Tests the tile cache manager through a subclass that builds each tile's address on the ArcGIS
 * Ocean base map service and keeps a tile's file bytes after checking the PNG signature. MoveTo
 * sets the viewed tile range; the manager fetches the covered tiles into a cache directory and
 * loads them through LoadBitmap. The tests poll ActiveTiles until every holder reports Loaded, or
 * until the list empties when fetches fail.
 */
using Pellaren.EEW.Core.Map;
using Xunit;

namespace Pellaren.EEW.Tests;

public class MapTileTests {
	private sealed class PngHolder(MapTileIndex index, string suffix) : MapTileBitmapHolder(index) {
		public byte[]? Bitmap { get; private set; }
		/// <summary>
		/// The address puts row before column (Z/NY/NX), while the cache path below uses Z/NX/NY.
		/// </summary>
		protected override Uri GetUri() => new($"https://services.arcgisonline.com/arcgis/rest/services/Ocean/World_Ocean_Base/MapServer/tile/{Index.Z}/{Index.NY}/{Index.NX}{suffix}");
		protected override async Task LoadBitmap(FileInfo file, CancellationToken cancellationToken) {
			var bytes = await File.ReadAllBytesAsync(file.FullName, cancellationToken);
			// The first four bytes must be the PNG signature, 0x89 then P, N, G, so any other body
			// fails the load.
			Assert.Equal([0x89, (byte)'P', (byte)'N', (byte)'G'], bytes[..4]);
			Bitmap = bytes;
		}
	}

	/// <param name="suffix">Appended to each tile's address; the endpoint stand-in answers 404 to one it does not know.</param>
	private sealed class PngTiles(string cacheDir, string suffix = "") : MapTileCacheManager<PngHolder> {
		protected override PngHolder CreateBitmapHolder(MapTileIndex index) => new(index, suffix);
		/// <summary>
		/// Cache files live at cacheDir/Z/NX/NY, the layout the File.Exists checks rely on.
		/// </summary>
		protected override string GetCacheFilePath(MapTileIndex index) => Path.Combine(cacheDir, $"{index.Z}/{index.NX}/{index.NY}");
	}

	[Fact]
	public async Task MovingTheViewLoadsTheTilesItCoversAndDropsTheOthers() {
		Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTPS_PROXY")), "Run the tests through stubs/with-endpoints.sh.");
		var cacheDir = Directory.CreateTempSubdirectory().FullName;
		using var tiles = new PngTiles(cacheDir);
		var loaded = 0;
		tiles.Updated += () => Interlocked.Increment(ref loaded);

		// The range from (0,0,2) to (2,2,2) covers x and y 0 to 1 at level 2, four tiles, as the
		// assertion below lists.
		tiles.MoveTo(new(0, 0, 2), new(2, 2, 2));
		// Polls every 20 ms for at most 500 rounds, about 10 seconds.
		for (var i = 0; i < 500 && !tiles.ActiveTiles.All(t => t.BitmapHolder.Loaded); i++) await Task.Delay(20);

		// Level 2 and the two coarser levels that cover it.
		Assert.Equal([(0, 0, 0), (0, 0, 1), (0, 0, 2), (1, 0, 2), (0, 1, 2), (1, 1, 2)], tiles.ActiveTiles.Select(t => (t.Index.X, t.Index.Y, t.Index.Z)));
		Assert.All(tiles.ActiveTiles, t => Assert.NotNull(t.BitmapHolder.Bitmap));
		// Tile (1,1,2) was written to disk as 2/1/1.
		Assert.True(File.Exists(Path.Combine(cacheDir, "2/1/1")));
		Assert.Equal(new MapTileIndex(1, 1, 2), tiles.FindTile(new(1, 1, 2))!.Value.Index);

		// Shifting the range one column right keeps the x = 1 tiles, drops x = 0 and fetches x =
		// 2.
		tiles.MoveTo(new(1, 0, 2), new(3, 2, 2));
		for (var i = 0; i < 500 && !tiles.ActiveTiles.All(t => t.BitmapHolder.Loaded); i++) await Task.Delay(20);

		Assert.True(File.Exists(Path.Combine(cacheDir, "2/2/1")));
		Assert.Equal([(1, 0, 2), (2, 0, 2), (1, 1, 2), (2, 1, 2)], tiles.ActiveTiles.Where(t => t.Index.Z == 2).Select(t => (t.Index.X, t.Index.Y, t.Index.Z)));
		Directory.Delete(cacheDir, true);
	}

	[Fact]
	public async Task AnErrorAnswerIsNotKeptAsACachedTile() {
		var cacheDir = Directory.CreateTempSubdirectory().FullName;
		using var tiles = new PngTiles(cacheDir, ".missing");

		tiles.MoveTo(new(0, 0, 0), new(1, 1, 0));
		// A failed tile leaves the active tiles.
		for (var i = 0; i < 500 && tiles.ActiveTiles.Count > 0; i++) await Task.Delay(20);

		Assert.Empty(tiles.ActiveTiles);
		// No cache file remains for the failed tile 0/0/0.
		Assert.False(File.Exists(Path.Combine(cacheDir, "0/0/0")));
		Directory.Delete(cacheDir, true);
	}
}
