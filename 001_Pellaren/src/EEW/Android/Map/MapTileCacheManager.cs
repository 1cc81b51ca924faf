/*
 * Supplies Android tile bitmaps for one map type. The cache manager builds each tile's address
 * from a composite-format pattern, with {0} as NX, {1} as NY and {2} as Z. It stores the tile
 * under cacheDir/mapTypeName/Z/NX/NY. The holder decodes that cached file into a Bitmap.
 */
using Android.Graphics;
using Pellaren.EEW.Core.Map;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Path = System.IO.Path;

namespace Pellaren.EEW.Android.Map {
	internal sealed class MapTileBitmapHolder(MapTileIndex index, Uri uri) : Core.Map.MapTileBitmapHolder(index) {
		public Bitmap Bitmap { get; private set; }

		protected override Uri GetUri() {
			return uri;
		}

		protected override async Task LoadBitmap(FileInfo file, CancellationToken cancellationToken) {
			Bitmap = await BitmapFactory.DecodeFileAsync(file.FullName).ConfigureAwait(true);
			if (Bitmap == null) {
				// A file that cannot be decoded is deleted before the error is thrown, so the bad
				// file is not left at the cache path.
				file.Delete();
				throw new FormatException("Failed to decode bitmap.");
			}
		}
	}

	internal sealed class MapTileCacheManager(
		string cacheDir,
		string mapTypeName,
		[StringSyntax(StringSyntaxAttribute.CompositeFormat)] string uriPattern
	) : Core.Map.MapTileCacheManager<MapTileBitmapHolder>() {
		protected override MapTileBitmapHolder CreateBitmapHolder(MapTileIndex index) {
			return new MapTileBitmapHolder(index, new Uri(string.Format(CultureInfo.InvariantCulture, uriPattern, index.NX, index.NY, index.Z)));
		}

		protected override string GetCacheFilePath(MapTileIndex index) {
			return Path.Combine(cacheDir, mapTypeName + "/" + index.Z + "/" + index.NX + "/" + index.NY);
		}
	}
}
