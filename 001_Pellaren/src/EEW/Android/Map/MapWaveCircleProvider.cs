/*
 * Draws the P and S wave fronts around a hypocenter, recomputed from the elapsed time on every
 * draw. Each wave's angle comes from WaveTimeCalculator for the current time. When that is NaN and
 * a report time exists, the front at the report time is drawn dashed instead. Negative values draw
 * a progress arc around the hypocenter, and non-negative values draw a small circle on the globe
 * projected to tile coordinates.
 */
using Android.Graphics;
using Pellaren.EEW.Core;
using Pellaren.EEW.Core.Map;
using System;
using System.Drawing;
using System.Numerics;
using Color = Android.Graphics.Color;
using Path = Android.Graphics.Path;
using PointF = System.Drawing.PointF;

namespace Pellaren.EEW.Android.Map {
	public class MapWaveCircleProvider(
		PointF hypocenter,
		DateTime originTime,
		float depth,
		float width = 0.002f,
		DateTime? reportTime = null
	) : IMapPoiProvider, IDisposable {
		private PointF hypocenter = hypocenter;
		private DateTime originTime = originTime;
		private float depth = depth;
		private float width = width;
		private DateTime? reportTime = reportTime;

		private readonly PointF _point = MapTileUtils.WorldToTilePos(hypocenter, 0);
		private readonly Path _path = new();
		private readonly Paint _paint = new();

		public bool IsDynamic => true;

		/// <summary>
		/// Falls back from the P wave to the S wave, then to the report time. An angle of 90
		/// inflates the zero-size rectangle by 0.5 on each side, while negative or NaN values leave
		/// it zero-sized.
		/// </summary>
		public RectangleF? AABB {
			get {
				float t = (float)(DateTime.UtcNow - originTime).TotalSeconds;
				float d = WaveTimeCalculator.Instance.CalculatePWaveAngleOrPercentage(depth, t);
				if (float.IsNaN(d)) d = WaveTimeCalculator.Instance.CalculateSWaveAngleOrPercentage(depth, t);
				if (float.IsNaN(d)) {
					float? ht = (float?)(reportTime - originTime)?.TotalSeconds;
					if (ht != null) {
						d = WaveTimeCalculator.Instance.CalculatePWaveAngleOrPercentage(depth, (float)ht);
						if (float.IsNaN(d)) d = WaveTimeCalculator.Instance.CalculateSWaveAngleOrPercentage(depth, (float)ht);
					}
				}
				float radius = d > 0 ? d / 180 : 0;
				return RectangleF.Inflate(new RectangleF(_point, SizeF.Empty), radius, radius);
			}
		}

		public void DrawContent(Canvas canvas, float scale, float baseScale) {
			ArgumentNullException.ThrowIfNull(canvas);

			float t = (float)(DateTime.UtcNow - originTime).TotalSeconds;
			float? ht = (float?)(reportTime - originTime)?.TotalSeconds;
			float p = WaveTimeCalculator.Instance.CalculatePWaveAngleOrPercentage(depth, t);
			if (float.IsNaN(p) && ht != null) DrawCore(canvas, scale, baseScale, WaveTimeCalculator.Instance.CalculatePWaveAngleOrPercentage(depth, (float)ht), Color.Blue, true);
			else DrawCore(canvas, scale, baseScale, p, Color.Blue);
			float s = WaveTimeCalculator.Instance.CalculateSWaveAngleOrPercentage(depth, t);
			if (float.IsNaN(s) && ht != null) DrawCore(canvas, scale, baseScale, WaveTimeCalculator.Instance.CalculateSWaveAngleOrPercentage(depth, (float)ht), Color.Red, true);
			else DrawCore(canvas, scale, baseScale, s, Color.Red);
		}

		/// <summary>
		/// The same Path and Paint serve both waves, so each call resets the path and sets or
		/// clears the dash effect.
		/// </summary>
		private void DrawCore(Canvas canvas, float scale, float baseScale, float angle, Color color, bool isHistory = false) {
			if (float.IsNaN(angle)) return;
			if (angle < -1) return;
			// Values from -1 up to 0 draw an arc from the top with a sweep of 360 + angle * 360:
			// -0.25 gives 270 degrees, and -1 gives none.
			if (angle < 0) {
				var p = _point.ToVector2() * baseScale;
				float radius = 0.025f * scale;
				_paint.Color = color;
				_paint.StrokeWidth = scale * width * 4;
				_paint.SetStyle(Paint.Style.Stroke);
				if (isHistory) using (var pe = new DashPathEffect([scale * width * 3, scale * width], 0)) _paint.SetPathEffect(pe);
				else _paint.SetPathEffect(null);
				canvas.DrawArc(p.X - radius, p.Y - radius, p.X + radius, p.Y + radius, -90, 360 + angle * 360, false, _paint);
				return;
			}
			_path.Reset();
			float hlat = hypocenter.Y / 180 * MathF.PI;
			float hlon = hypocenter.X / 180 * MathF.PI;
			// Point a lies on the hypocenter's meridian, angle degrees north of it. Rotating a
			// about the hypocenter's unit vector n in one-degree steps traces the circle at that
			// angular distance.
			float r = hlat + angle / 180 * MathF.PI;
			// Unit vectors use x = cos lon cos lat, y = sin lat, z = sin lon cos lat, which
			// ToTilePos inverts with Atan2 and Asin.
			var a = new Vector3(MathF.Cos(hlon) * MathF.Cos(r), MathF.Sin(r), MathF.Sin(hlon) * MathF.Cos(r));
			var n = new Vector3(MathF.Cos(hlon) * MathF.Cos(hlat), MathF.Sin(hlat), MathF.Sin(hlon) * MathF.Cos(hlat));
			PointF loc;
			Vector2? lastTileVec = null;
			for (int i = 0; i < 360; ++i) {
				var q = Quaternion.CreateFromAxisAngle(n, i / 180f * MathF.PI);
				var b = Vector3.Transform(a, q);
				loc = ToTilePos(b);
				var p0 = loc.ToVector2() * baseScale;
				if (lastTileVec == null) {
					_path.MoveTo(p0.X, p0.Y);
				}
				else if (MathF.Abs(p0.X - lastTileVec.Value.X) >= 0.5 * baseScale) {
					if (p0.X < 0.5 * baseScale) {
						_path.LineTo(p0.X + baseScale, p0.Y);
					}
					else {
						_path.LineTo(p0.X - baseScale, p0.Y);
					}
					_path.MoveTo(p0.X, p0.Y);
				}
				else {
					_path.LineTo(p0.X, p0.Y);
				}
				lastTileVec = p0;
			}
			loc = ToTilePos(a);
			var ringStart = loc.ToVector2() * baseScale;
			// The ring closes back to its start only when that last step does not wrap.
			if (MathF.Abs(ringStart.X - lastTileVec.Value.X) < 0.5 * baseScale) {
				_path.LineTo(ringStart.X, ringStart.Y);
			}
			_paint.Color = color;
			_paint.StrokeWidth = scale * width;
			_paint.SetStyle(Paint.Style.Stroke);
			if (isHistory) using (var pe = new DashPathEffect([scale * width * 6, scale * width * 2], 0)) _paint.SetPathEffect(pe);
			else _paint.SetPathEffect(null);
			canvas.DrawPath(_path, _paint);
		}

		private static PointF ToTilePos(Vector3 p) {
			var r = new PointF(MathF.Atan2(p.Z, p.X) / MathF.PI * 180, MathF.Asin(p.Y) / MathF.PI * 180);
			return MapTileUtils.WorldToTilePos(r, 0);
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				_path.Dispose();
				_paint.Dispose();
			}
		}
	}
}
