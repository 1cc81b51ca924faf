/*
 * Renders a pannable, pinch-zoomable world map in 0..1 map coordinates. Touch gestures change
 * Position and Scale. OnDraw works out the visible extent and a tile zoom level, then asks two
 * tile cache managers for that tile range. It draws the base tiles, then an optional hillshade
 * layer multiplied over them, then a grid of faint circles, and finally the point-of-interest
 * content. Position.X wraps horizontally, so the provider content is drawn again shifted by one
 * map width when the view crosses an edge. Setting PoiProvider or calling FullPostInvalidate
 * raises a flag that makes the next draw refit the view to the provider's bounding box.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Pellaren.EEW;
using Pellaren.EEW.Core.Map;
using System.Numerics;

namespace Pellaren.EEW.Android.Map {
	internal sealed class MapView : View {
		/// <summary>
		/// These paints are shared by all instances. The hillshade paint multiplies its colors onto
		/// the base tiles already drawn, so white areas leave the base unchanged and shaded areas
		/// darken it.
		/// </summary>
		static MapView() {
			_fillId = new Paint() { Color = global::Android.Graphics.Color.Argb(32 + 16, 128, 128, 128) };
			_paintHillshade = new Paint();

			_fillId.SetStyle(Paint.Style.Fill);
			_paintHillshade.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Multiply));
		}

		public float BaseScale { get; set; } = 1f;
		/// <summary>
		/// Fraction of the map spanned by the view's longer side, so smaller values zoom in; OnDraw
		/// clamps it to 0.001..1.
		/// </summary>
		public float Scale { get; set; } = 1f;
		public Vector2 Position { get; set; } = new(.5f, .5f);

		/// <summary>
		/// Last known screen position of each active pointer, keyed by pointer id; a Move event
		/// compares against these as the previous positions.
		/// </summary>
		readonly Dictionary<int, Vector2> _pointers = [];

		public MapView(Context context) : base(context) { }
		public MapView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public MapView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public MapView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

		/// <summary>
		/// Reused for every tile draw instead of allocating a rect per tile.
		/// </summary>
		readonly Rect _tileSrcRect = new Rect(0, 0, 256, 256);
		readonly RectF _tileDestRect = new RectF();

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (disposing) {
				_cacheManager?.Dispose();
				_cacheManagerHillshade?.Dispose();
				_tileSrcRect.Dispose();
				_tileDestRect.Dispose();
			}
		}

		IMapPoiProvider? _poiProvider;
		public IMapPoiProvider? PoiProvider {
			get => _poiProvider;
			set {
				_poiProvider = value;
				FullPostInvalidate();
			}
		}

		/// <summary>
		/// Requests a repaint that can be posted from any thread, and also makes the next draw
		/// refit the view to the provider.
		/// </summary>
		public void FullPostInvalidate() {
			_updateProviderFlag = true;
			PostInvalidate();
		}

		/// <summary>
		/// Pan uses the mean pointer displacement, converted to map units by Scale over the longer
		/// view side. Zoom uses the ratio of the mean distance from the centroid; fingers moving
		/// from 100 to 200 px apart halve Scale. The movement is computed before the new positions
		/// are stored, because the same dictionary holds the previous ones.
		/// </summary>
		public override bool OnTouchEvent(MotionEvent? e) {
			if (e.ActionMasked == MotionEventActions.Move) {
				var totalPositionDeltaAbs = Vector2.Zero;
				var totalCenter = Vector2.Zero;
				var totalCenter0 = Vector2.Zero;
				for (int i = 0; i < e.PointerCount; i++) {
					var pos = new Vector2(e.GetX(i), e.GetY(i));
					var pos0 = _pointers[e.GetPointerId(i)];
					totalPositionDeltaAbs += pos - pos0;
					totalCenter += pos;
					totalCenter0 += pos0;
				}
				totalPositionDeltaAbs /= e.PointerCount;
				totalCenter /= e.PointerCount;
				totalCenter0 /= e.PointerCount;

				Position -= Scale / Math.Max(Width, Height) * totalPositionDeltaAbs;

				float distSum = 0, distSum0 = 0;
				for (int i = 0; i < e.PointerCount; i++) {
					var pos = new Vector2(e.GetX(i), e.GetY(i));
					var pos0 = _pointers[e.GetPointerId(i)];
					distSum += (pos - totalCenter).Length();
					distSum0 += (pos0 - totalCenter0).Length();
				}
				// A single pointer has zero spread, so this skips zooming and avoids dividing by
				// zero.
				if (distSum > 0 && distSum0 > 0) {
					Scale /= distSum / distSum0;
				}

				Invalidate();
			}
			switch (e.ActionMasked) {
				case MotionEventActions.Down:
					_pointers.Add(e.GetPointerId(0), new Vector2(e.GetX(), e.GetY()));
					break;
				case MotionEventActions.PointerDown:
					_pointers.Add(e.GetPointerId(e.ActionIndex), new Vector2(e.GetX(e.ActionIndex), e.GetY(e.ActionIndex)));
					break;
				case MotionEventActions.PointerUp:
					_pointers.Remove(e.GetPointerId(e.ActionIndex));
					break;
				case MotionEventActions.Move:
					for (int i = 0; i < e.PointerCount; i++) {
						_pointers[e.GetPointerId(i)] = new Vector2(e.GetX(i), e.GetY(i));
					}
					break;
				case MotionEventActions.Up:
				case MotionEventActions.Cancel:
					_pointers.Clear();
					break;
			}
			return true;
		}

		/// <summary>
		/// Both managers are created lazily on the first sized draw, and the tile source setting is
		/// read only at that moment. Their Updated event repaints the view when tiles change.
		/// </summary>
		private void EnsureCacheManagerCreated() {
			var externalCacheDir = Context!.ExternalCacheDir?.Path ?? Context.CacheDir!.Path;
			if (_cacheManager is null) {
				var urlTemplate = SharedSettings.Instance.MapTileSource switch {
					"fan_studio" => "https://tilemap.fanstudio.tech/arcwob/{2}/{1}/{0}",
					_ => "https://services.arcgisonline.com/arcgis/rest/services/Ocean/World_Ocean_Base/MapServer/tile/{2}/{1}/{0}",
				};
				_cacheManager = new MapTileCacheManager(externalCacheDir, "map", urlTemplate);
				_cacheManager.Updated += PostInvalidate;
			}
			if (_cacheManagerHillshade is null) {
				var urlTemplate = SharedSettings.Instance.MapTileSource switch {
					"fan_studio" => "https://tilemap.fanstudio.tech/arcwh/{2}/{1}/{0}",
					_ => "https://services.arcgisonline.com/arcgis/rest/services/Elevation/World_Hillshade/MapServer/tile/{2}/{1}/{0}",
				};
				_cacheManagerHillshade = new MapTileCacheManager(externalCacheDir, "map_hillshade", urlTemplate);
				_cacheManagerHillshade.Updated += PostInvalidate;
			}
		}

		bool _updateProviderFlag;

		protected override void OnDraw(Canvas? canvas) {
			base.OnDraw(canvas);

			// Skips drawing until the canvas has a size, which also keeps the aspect ratios below
			// from dividing by zero.
			if (canvas.Width == 0 || canvas.Height == 0) return;
			EnsureCacheManagerCreated();

			ValidateProviders(canvas);

			Scale = Math.Clamp(Scale, .001f, 1);
			float vw, vh, vz;
			// vw and vh are the visible map extent on each axis, with Scale on the longer side; vz
			// is canvas pixels per map unit. For a 1000x500 canvas at Scale 0.5, vw is 0.5, vh is
			// 0.25 and vz is 2000.
			if (Width < Height) {
				vh = Scale;
				vw = vh * canvas.Width / canvas.Height;
				vz = 1 / Scale * canvas.Height;
			}
			else {
				vw = Scale;
				vh = vw * canvas.Height / canvas.Width;
				vz = 1 / Scale * canvas.Width;
			}
			// X wraps into 0..1, so -0.2 becomes 0.8. Y is clamped so the view never shows past
			// the top or bottom of the map.
			float wrappedX = Position.X % 1;
			if (wrappedX < 0) wrappedX++;
			Position = new(wrappedX, Math.Clamp(Position.Y, vh / 2, 1 - vh / 2));

			// Picks the power-of-two level where a 256-pixel tile roughly matches its on-screen
			// size, one level coarser unless high-definition tiles are on, then limits it to
			// 0..10. At vz 2000, 2000/256 truncates to 7 and Log2 gives level 2, or 1 without high
			// definition.
			var tileZoom = Math.Clamp(BitOperations.Log2((ulong)(vz / 256)) - (SharedSettings.Instance.HighDefinitionTiles ? 0 : 1), 0, 10);
			int zoomScale = 1 << tileZoom;
			var drawingZoomScale = zoomScale / BaseScale;
			var drawingScale = vz / BaseScale;
			// After this scale and translate, a map point times BaseScale maps to vz times its
			// offset from the view's left and top edges, which places Position at the canvas
			// center.
			canvas.Scale(drawingScale, drawingScale);
			canvas.Translate((-Position.X + vw / 2) * BaseScale, (-Position.Y + vh / 2) * BaseScale);
			// Tile index range covering the visible extent at the chosen level; near the wrap edge
			// it can start below 0 or run past the last column.
			int x1 = (int)MathF.Floor((Position.X - vw / 2) * zoomScale);
			int x2 = (int)MathF.Ceiling((Position.X + vw / 2) * zoomScale);
			int y1 = (int)MathF.Floor((Position.Y - vh / 2) * zoomScale);
			int y2 = (int)MathF.Ceiling((Position.Y + vh / 2) * zoomScale);
			DrawMapTiles(canvas, tileZoom, x1, x2, y1, y2);
			DrawId(canvas, x1, x2, y1, y2, drawingZoomScale);
			var elementScale = Scale * BaseScale;
			DrawMapElements(canvas, vw, elementScale);
		}

		/// <summary>
		/// Acts once per raised flag and clears the flag even when there is no box to fit. When
		/// panning to ongoing events is enabled, it centers on the provider's bounding box and sets
		/// Scale to fit the box with a 20% margin.
		/// </summary>
		private void ValidateProviders(Canvas? canvas) {
			if (!_updateProviderFlag) return;
			_updateProviderFlag = false;
			if (
				PoiProvider?.AABB is not System.Drawing.RectangleF boundingBox ||
				!SharedSettings.Instance.PanToOngoingEvent
			) return;
			if (boundingBox.Width * canvas.Height < canvas.Width * boundingBox.Height)
				Scale = boundingBox.Height;
			else
				Scale = boundingBox.Width * canvas.Height / canvas.Width;
			// Scale measures the longer side, so on a landscape canvas the height-based extent is
			// converted to width by the aspect ratio.
			if (canvas.Width >= canvas.Height) Scale *= (float)canvas.Width / canvas.Height;
			Scale *= 1.2f;
			Position = new(
				boundingBox.X + boundingBox.Width / 2,
				boundingBox.Y + boundingBox.Height / 2
			);
			if (Scale < .01f) Scale = .01f;
		}

		private MapTileCacheManager? _cacheManager;
		private MapTileCacheManager? _cacheManagerHillshade;
		private void DrawMapTiles(Canvas canvas, int zoom, int x1, int x2, int y1, int y2) {
			// Repeats one byte in all three channels. Used as the multiply and add factors, it
			// blends hillshade pixels toward white by the configured opacity, so opacity 0 yields
			// white and has no effect under multiply.
			static int GetFilterColor(int @in) => @in << 16 | @in << 8 | @in;

			var range0 = new MapTileIndex(x1, y1, zoom);
			var range1 = new MapTileIndex(x2, y2, zoom);
			_cacheManager!.MoveTo(range0, range1);
			SetSrcRect(0, 0, 0);
			_tileSrcRect.Left = 0;
			_tileSrcRect.Top = 0;
			_tileSrcRect.Right = 256;
			_tileSrcRect.Bottom = 256;
			lock (_cacheManager.ActiveTiles) {
				foreach (var t in _cacheManager.ActiveTiles) {
					var bitmap = t.BitmapHolder.Bitmap;
					if (bitmap is not null) {
						// Each cached tile is placed by its own level, so tiles from another level
						// still cover their own area.
						float tileZoomScale = (1 << t.Index.Z) / BaseScale;
						SetDestRect(t.Index.X, t.Index.Y, tileZoomScale);
						canvas.DrawBitmap(bitmap, _tileSrcRect, _tileDestRect, null);
					}
				}
			}
			if (SharedSettings.Instance.HillshadeLayer) {
				int hillshadeOpacity = SharedSettings.Instance.HillshadeLayerOpacity;
				using var colorFilter = new LightingColorFilter(GetFilterColor(hillshadeOpacity), GetFilterColor(255 - hillshadeOpacity));
				_paintHillshade.SetColorFilter(colorFilter);
				_cacheManagerHillshade!.MoveTo(range0, range1);
				lock (_cacheManagerHillshade.ActiveTiles) {
					for (int y = y1; y <= y2; y++) {
						for (int x = x1; x <= x2; x++) {
							if (_cacheManagerHillshade.FindTile(new MapTileIndex(x, y, zoom), true) is not { } tile) continue;
							var bitmap = tile.BitmapHolder.Bitmap;
							if (bitmap is null) continue;
							// The found tile may sit dz levels above the requested one, and then
							// only its matching sub-square is drawn. Beyond 8 levels that
							// sub-square would be smaller than one pixel of the 256-pixel bitmap.
							int dz = zoom - tile.Index.Z;
							if (dz > 8) continue;
							SetSrcRect(x, y, dz);
							float tileZoomScale = (1 << zoom) / BaseScale;
							SetDestRect(x, y, tileZoomScale);
							canvas.DrawBitmap(bitmap, _tileSrcRect, _tileDestRect, _paintHillshade);
						}
					}
				}
			}
		}
		/// <summary>
		/// Selects the square of a 256-pixel bitmap covering tile (x, y) when the bitmap is dz
		/// levels coarser. For dz 1, x 3 and y 2, it spans 128..256 horizontally and 0..128
		/// vertically.
		/// </summary>
		private void SetSrcRect(int x, int y, int dz) {
			int dim = 1 << dz;
			_tileSrcRect.Left = (x % dim) << (8 - dz);
			_tileSrcRect.Top = (y % dim) << (8 - dz);
			_tileSrcRect.Right = ((x % dim) + 1) << (8 - dz);
			_tileSrcRect.Bottom = ((y % dim) + 1) << (8 - dz);
		}
		/// <summary>
		/// z is tiles per map width divided by BaseScale, so dividing places the tile in the scaled
		/// canvas space.
		/// </summary>
		private void SetDestRect(int x, int y, float z) {
			_tileDestRect.Left = x / z;
			_tileDestRect.Top = y / z;
			_tileDestRect.Right = (x + 1) / z;
			_tileDestRect.Bottom = (y + 1) / z;
		}

		private static readonly Paint _fillId;
		/// <summary>
		/// Draws one small translucent circle per tile cell. Its offset within the cell comes from
		/// the high and low nibble of an IdBytes entry picked from x and y. The radius is divided
		/// by drawingZoomScale, so it stays a fixed fraction of a cell.
		/// </summary>
		private static void DrawId(Canvas canvas, int x1, int x2, int y1, int y2, float drawingZoomScale) {
			for (int x = x1; x < x2; x++) {
				for (int y = y1; y < y2; y++) {
					byte idByte = SharedSettings.Instance.IdBytes[((x << 1) + y) & 7];
					int idX = idByte >> 4;
					int idY = idByte & 15;
					canvas.DrawCircle((x + idX / 16f) / drawingZoomScale, (y + idY / 16f) / drawingZoomScale, .01f / drawingZoomScale, _fillId);
				}
			}
		}

		/// <summary>
		/// Draws the provider content at the current position, then again with the canvas shifted
		/// by one map width when the view extends past either edge. Dynamic content requests a new
		/// frame on every draw.
		/// </summary>
		private void DrawMapElements(Canvas canvas, float vw, float elementScale) {
			if (PoiProvider is null) return;
			PoiProvider.DrawContent(canvas, elementScale, BaseScale);
			if (Position.X - vw / 2 < 0) {
				canvas.Translate(-BaseScale, 0);
				PoiProvider.DrawContent(canvas, elementScale, BaseScale);
			}
			if (Position.X + vw / 2 > 1) {
				canvas.Translate(BaseScale, 0);
				PoiProvider.DrawContent(canvas, elementScale, BaseScale);
			}
			if (PoiProvider.IsDynamic) Invalidate();
		}

		readonly private static Paint _paintHillshade;
	}
}
