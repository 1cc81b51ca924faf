/*
 * Draws a tsunami height marker as a vertical bar rising from the station point: a wide border
 * stroke first, then a narrower fill stroke over it. It adds a chevron when the level is rising
 * and a cap line when the value is out of range or missing. Each instance adds its height to a
 * process-wide sorted list when constructed and removes it when disposed. The largest listed
 * height sets the bar scale for every marker.
 */
using Android.Graphics;
using Pellaren.EEW.Core.Map;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Color = Android.Graphics.Color;
using Path = Android.Graphics.Path;
using PointF = System.Drawing.PointF;

namespace Pellaren.EEW.Android.Map {
	public class MapTsunamiHeightProvider : IMapPoiProvider, IDisposable {
		private readonly PointF _point;

		private readonly float _height;

		private Color _color, _borderColor;

		private readonly bool _isRising;

		private readonly bool _isOutOfRange;

		private readonly bool _isMissing;

		private Path _path;

		private readonly Paint _paint, _strokePaint;

		/// <summary>
		/// Heights stay in ascending order, so MaxHeight is the last element. Duplicates are kept;
		/// PopHeight removes one matching entry and does nothing if the height is absent.
		/// </summary>
		private sealed class GlobalHeightScaler {
			private static GlobalHeightScaler s_instance;
			public static GlobalHeightScaler Instance => s_instance ??= new GlobalHeightScaler();

			private readonly List<float> _heights = [];
			public float MaxHeight { get; private set; }
			public void PushHeight(float height) {
				int i = _heights.BinarySearch(height);
				if (i < 0) i = ~i;
				_heights.Insert(i, height);
				UpdateMaxHeight();
			}
			public void PopHeight(float height) {
				int i = _heights.BinarySearch(height);
				if (i < 0) return;
				_heights.RemoveAt(i);
				UpdateMaxHeight();
			}
			private void UpdateMaxHeight() {
				MaxHeight = _heights.Count > 0 ? _heights[_heights.Count - 1] : 0f;
			}
		}

		public MapTsunamiHeightProvider(
			float lat, float lon, float height,
			Color color, Color borderColor,
			bool isRising, bool isOutOfRange, bool isMissing
		) {
			_height = height;
			_color = color;
			_borderColor = borderColor;
			_isRising = isRising;
			_isOutOfRange = isOutOfRange;
			_isMissing = isMissing;

			// Converted once to zoom-0 tile coordinates; drawing multiplies by baseScale.
			_point = MapTileUtils.WorldToTilePos(new PointF(lon, lat), 0);
			GlobalHeightScaler.Instance.PushHeight(height);

			_paint = new Paint() {
				Color = _color,
				StrokeCap = Paint.Cap.Round,
			};
			_strokePaint = new Paint() {
				Color = _borderColor,
				StrokeCap = Paint.Cap.Round,
			};
		}

		public RectangleF? AABB => new RectangleF(_point, SizeF.Empty);

		public void DrawContent(Canvas canvas, float scale, float baseScale) {
			ArgumentNullException.ThrowIfNull(canvas);

			var p = _point.ToVector2() * baseScale;

			// The tallest registered height maps to 3: with a maximum of 6, a height of 4 gives 2.
			// Maxima up to 3 leave heights unscaled, and negative heights become 0.
			float h = Math.Max(0f, _height) / (Math.Max(3f, GlobalHeightScaler.Instance.MaxHeight) / 3f);
			// Screen y grows downward, so subtracting moves the bar top up; a full bar is 0.12
			// times scale.
			float y = p.Y - h * scale * 0.04f;

			_borderColor.A = 0xc0;
			_color.A = 0xc0;

			_strokePaint.StrokeWidth = scale * 0.02f;
			_strokePaint.SetStyle(Paint.Style.Stroke);
			// A missing reading with a negative height gets only a short horizontal dash and no
			// bar.
			if (_isMissing && _height < 0) {
				_strokePaint.StrokeWidth = scale * 0.004f;
				canvas.DrawLine(p.X - scale * 0.01f, p.Y, p.X + scale * 0.01f, p.Y, _strokePaint);
				return;
			}
			canvas.DrawLine(p.X, p.Y, p.X, y, _strokePaint);

			_paint.StrokeWidth = scale * 0.012f;
			_paint.SetStyle(Paint.Style.Stroke);
			canvas.DrawLine(p.X, p.Y, p.X, y, _paint);

			_strokePaint.StrokeWidth = scale * 0.004f;
			if (_isRising) {
				_path ??= new Path();
				_path.Reset();
				_path.MoveTo(p.X - scale * 0.01f, y - scale * 0.01f);
				_path.LineTo(p.X, y - scale * 0.0175f);
				_path.LineTo(p.X + scale * 0.01f, y - scale * 0.01f);
				canvas.DrawPath(_path, _strokePaint);
			}
			if (_isOutOfRange || _isMissing) {
				canvas.DrawLine(p.X - scale * 0.01f, y - scale * 0.0175f, p.X + scale * 0.01f, y - scale * 0.0175f, _strokePaint);
			}
		}

		private int _disposed = 0;

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing) {
			// The exchange lets the cleanup run only once, so the height leaves the shared list
			// once even if Dispose is called again.
			if (disposing && Interlocked.Exchange(ref _disposed, 1) == 0) {
				GlobalHeightScaler.Instance.PopHeight(_height);
				_path?.Dispose();
				_paint.Dispose();
				_strokePaint.Dispose();
			}
		}
	}
}
