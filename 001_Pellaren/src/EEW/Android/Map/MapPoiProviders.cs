/*
 * Draws map overlays onto an Android Canvas. Each provider converts its geometry once to zoom-0
 * tile coordinates with MapTileUtils.WorldToTilePos, then multiplies it by baseScale at draw time
 * and sizes strokes and markers from scale. Container providers keep children in Pois, forward
 * DrawContent to each in list order, merge the children's AABB boxes, and report IsDynamic when a
 * child changes over time. The clipped and blinking subclasses wrap that forwarding with a
 * clip-out region or a time gate. Leaf providers draw hypocenter marks, dots, styled icons with
 * text, filled polygons and polylines, reusing their Paint and Path objects between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Numerics;
using Android.Graphics;
using Pellaren.EEW.Core.Map;
using Color = Android.Graphics.Color;
using Path = Android.Graphics.Path;
using PointF = System.Drawing.PointF;

namespace Pellaren.EEW.Android.Map;

/// <summary>
/// Contract for every overlay: AABB is null when there is no geometry, and IsDynamic defaults to
/// false, so only providers whose drawing changes over time override it.
/// </summary>
public interface IMapPoiProvider {
	RectangleF? AABB { get; }
	/// <summary>
	/// scale sizes strokes and markers, while baseScale turns the stored zoom-0 tile coordinates
	/// into canvas units.
	/// </summary>
	void DrawContent(Canvas canvas, float scale, float baseScale);
	public bool IsDynamic => false;
}

/// <summary>
/// Container that skips null children when drawing, merging bounds and checking IsDynamic.
/// </summary>
public class MasterMapPoiProvider : IMapPoiProvider {
	public Collection<IMapPoiProvider> Pois { get; private set; } = [];
	public bool IsDynamic {
		get {
			foreach (var poi in Pois) {
				if (poi is not null && poi.IsDynamic) return true;
			}
			return false;
		}
	}
	public RectangleF? AABB {
		get {
			RectangleF? ret = null;
			foreach (var poi in Pois) {
				if (poi is null) continue;
				if (poi.AABB is not RectangleF aabb) continue;
				// A child that is not dynamic replaces the box gathered so far, and only a dynamic
				// child is unioned into it. For example, children [static A, dynamic B] give A∪B,
				// while [static A, dynamic B, static C] give just C.
				ret = ret is not RectangleF current || !poi.IsDynamic ? aabb : MapTileUtils.UnionTileAABBs(current, aabb);
			}
			return ret;
		}
	}
	public void DrawContent(Canvas canvas, float scale, float baseScale) {
		ArgumentNullException.ThrowIfNull(canvas);
		foreach (var poi in Pois) poi?.DrawContent(canvas, scale, baseScale);
	}
}

/// <summary>
/// Container that owns its children: disposing it disposes every child that implements IDisposable.
/// </summary>
public class MapPoiProvider : IMapPoiProvider, IDisposable {
	public Collection<IMapPoiProvider> Pois { get; private set; } = [];
	public virtual bool IsDynamic {
		get {
			foreach (var poi in Pois) {
				if (poi.IsDynamic) return true;
			}
			return false;
		}
	}
	public RectangleF? AABB {
		get {
			RectangleF? ret = null;
			foreach (var poi in Pois) {
				if (poi is null) continue;
				if (poi.AABB is not RectangleF aabb) continue;
				// Unlike MasterMapPoiProvider, this unions every non-null child box, whatever
				// IsDynamic says.
				ret = ret is not RectangleF current ? aabb : MapTileUtils.UnionTileAABBs(current, aabb);
			}
			return ret;
		}
	}
	public virtual void DrawContent(Canvas canvas, float scale, float baseScale) {
		ArgumentNullException.ThrowIfNull(canvas);
		foreach (var poi in Pois) poi?.DrawContent(canvas, scale, baseScale);
	}
	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	protected virtual void Dispose(bool disposing) {
		if (disposing) {
			foreach (var poi in Pois) {
				(poi as IDisposable)?.Dispose();
			}
		}
	}
}

public class MapClippedPoiProvider(IEnumerable<IEnumerable<PointF>> clip) : MapPoiProvider {
	/// <summary>
	/// The clip rings are converted to zoom-0 tile coordinates and built at baseScale 1, so the
	/// stored path shares the children's coordinate space until WithAppliedBaseScale scales it.
	/// </summary>
	readonly ScalablePath _clip = new(MapStyledPoiAreaProvider.PolygonToPath(clip.Select(
		p => p.Select(v => MapTileUtils.WorldToTilePos(v, 0))
	), baseScale: 1f));
	public override void DrawContent(Canvas canvas, float scale, float baseScale) {
		ArgumentNullException.ThrowIfNull(canvas);
		// Save pairs with the Restore below, so the clip affects only this provider's children.
		canvas.Save();
		var path = _clip.WithAppliedBaseScale(baseScale);
		// ClipOutPath needs API 26. Older versions get the same result from ClipPath with
		// Region.Op.Difference. Either way, children are drawn only outside the clip polygon.
		if (OperatingSystem.IsAndroidVersionAtLeast(26)) {
			canvas.ClipOutPath(path);
		}
		else {
			canvas.ClipPath(path, Region.Op.Difference!);
		}
		base.DrawContent(canvas, scale, baseScale);
		canvas.Restore();
	}
	protected override void Dispose(bool disposing) {
		base.Dispose(disposing);
		if (disposing) {
			_clip.Dispose();
		}
	}
}

/// <summary>
/// Blinks its children by drawing them only during the first part of each period, counted from the
/// Unix epoch.
/// </summary>
public class MapOngoingPoiProvider(float blinkingPeriod) : MapPoiProvider {
	float _blinkingPeriod = blinkingPeriod;
	/// <summary>
	/// Visible time is the period minus half a second, but never less than half the period. A
	/// period of 2 gives max(1.5, 1) = 1.5 s shown and 0.5 s hidden; a period of 0.8 gives max(0.3,
	/// 0.4) = 0.4 s shown.
	/// </summary>
	readonly float _blinkingTime = Math.Max(blinkingPeriod - .5f, blinkingPeriod / 2f);
	/// <summary>
	/// Always dynamic, so the containers report IsDynamic and the map keeps redrawing to show the
	/// blinking.
	/// </summary>
	public override bool IsDynamic => true;
	public override void DrawContent(Canvas canvas, float scale, float baseScale) {
		if ((DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds % _blinkingPeriod >= _blinkingTime) return;
		base.DrawContent(canvas, scale, baseScale);
	}
}

public class MapHypocenterProvider : IMapPoiProvider, IDisposable {
	private bool _isLowQuality;
	private float _size;
	private float _width;
	readonly PointF _point;
	readonly Path _path;
	readonly Paint _paint;
	readonly Paint _strokePaint;
	public MapHypocenterProvider(float lat, float lon, Color color, bool isLowQuality = false, float size = .016f, float width = .006f) {
		_isLowQuality = isLowQuality;
		_size = size;
		_width = width;
		_point = MapTileUtils.WorldToTilePos(new PointF(lon, lat), 0);
		_path = new();
		_paint = new() {
			Color = color,
		};
		_strokePaint = new() {
			Color = Color.White with { A = 128 }
		};
	}
	/// <summary>
	/// Defaults the colour to half-transparent red.
	/// </summary>
	public MapHypocenterProvider(float lat, float lon, bool isLowQuality = false, float size = .016f, float width = .006f) : this(lat, lon, Color.Argb(128, 255, 0, 0), isLowQuality, size, width) { }
	/// <summary>
	/// A zero-size box at the point, so a union over several markers covers exactly their
	/// positions.
	/// </summary>
	public RectangleF? AABB => new(_point, SizeF.Empty);
	public void DrawContent(Canvas canvas, float scale, float baseScale) {
		ArgumentNullException.ThrowIfNull(canvas);
		var pos = _point.ToVector2() * baseScale;
		float strokeWidth = scale * _width, halfStrokeWidth = strokeWidth / 2;
		_paint.StrokeWidth = strokeWidth;
		// The outline width is always 0.006 × scale, independent of the width argument. Example:
		// scale 1000 with the defaults gives l = 16, stroke 6, outline 6.
		float outlineWidth = scale * .006f;
		float l = scale * _size;
		// Low quality draws a stroked ring of radius l, with a thin half-alpha white outline on
		// each side.
		if (_isLowQuality) {
			_paint.SetStyle(Paint.Style.Stroke);
			canvas.DrawCircle(pos.X, pos.Y, l, _paint);
			_strokePaint.StrokeWidth = outlineWidth / 2;
			_strokePaint.SetStyle(Paint.Style.Stroke);
			// Each outline is outlineWidth/2 wide and centred a quarter outline width beyond the
			// ring edge, so one edge of each outline touches the ring's inner or outer edge.
			canvas.DrawCircle(pos.X, pos.Y, l - halfStrokeWidth - outlineWidth / 4, _strokePaint);
			canvas.DrawCircle(pos.X, pos.Y, l + halfStrokeWidth + outlineWidth / 4, _strokePaint);
		}
		else {
			// The filled cross uses arms 70% as wide as the ring stroke, so 6 becomes 4.2 with a
			// half-width of 2.1.
			strokeWidth *= .7f;
			halfStrokeWidth *= .7f;
			_path.Reset();
			bool started = false;
			// Builds one closed X-shaped polygon with arm tips at the corners (±l, ±l) around the
			// centre. The arms run top-right, top-left, bottom-left and bottom-right as i goes 0
			// to 3, and si and ci are the signs of the corner's x and y offsets.
			for (int i = 0; i < 4; i++) {
				float si = (i == 0 || i == 3) ? 1 : -1, ci = (i == 2 || i == 3) ? 1 : -1;
				float px = pos.X + l * si, py = pos.Y + l * ci;
				// The tip's two corners sit half an arm width either side of the diagonal,
				// perpendicular to it, which makes a square-ended arm.
				float x = px - halfStrokeWidth * ci, y = py + halfStrokeWidth * si;
				if (!started) {
					started = true;
					_path.MoveTo(x, y);
				}
				else {
					_path.LineTo(x, y);
				}
				_path.LineTo(px + halfStrokeWidth * ci, py - halfStrokeWidth * si);
				// After each tip, the path steps to an inner vertex strokeWidth from the centre on
				// the axis between this arm and the next, which forms the crotch of the X.
				switch (i) {
					case 0:
						_path.LineTo(pos.X, pos.Y - strokeWidth);
						break;
					case 1:
						_path.LineTo(pos.X - strokeWidth, pos.Y);
						break;
					case 2:
						_path.LineTo(pos.X, pos.Y + strokeWidth);
						break;
					case 3:
						_path.LineTo(pos.X + strokeWidth, pos.Y);
						break;
				}
			}
			_path.Close();
			_paint.SetStyle(Paint.Style.Fill);
			canvas.DrawPath(_path, _paint);
			// Clipping out the filled shape before stroking leaves only the outer half of the
			// white outline visible, so the fill colour is not covered.
			canvas.Save();
			if (OperatingSystem.IsAndroidVersionAtLeast(26)) {
				canvas.ClipOutPath(_path);
			}
			else {
				canvas.ClipPath(_path, Region.Op.Difference!);
			}
			_strokePaint.StrokeWidth = outlineWidth;
			_strokePaint.SetStyle(Paint.Style.Stroke);
			canvas.DrawPath(_path, _strokePaint);
			canvas.Restore();
		}
	}
	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	protected virtual void Dispose(bool disposing) {
		if (disposing) {
			_path.Dispose();
			_paint.Dispose();
			_strokePaint.Dispose();
		}
	}
}

/// <summary>
/// Filled dot whose radius grows with zoom until scale reaches maxScale × baseScale.
/// </summary>
public class MapPoiPointProvider : IMapPoiProvider, IDisposable {
	float _size;
	float _maxScale;
	readonly PointF _point;
	readonly Paint _paint;
	public MapPoiPointProvider(float lat, float lon, Color color, float size = .01f, float maxScale = 1) {
		_size = size;
		_maxScale = maxScale;
		_point = MapTileUtils.WorldToTilePos(new PointF(lon, lat), 0);
		_paint = new() { Color = color };
	}
	public RectangleF? AABB => new(_point, SizeF.Empty);
	public void DrawContent(Canvas canvas, float scale, float baseScale) {
		ArgumentNullException.ThrowIfNull(canvas);
		var pos = _point.ToVector2() * baseScale;
		_paint.SetStyle(Paint.Style.Fill);
		// Example: baseScale 512, scale 2048, maxScale 1, size 0.01 gives min(1, 4) × 512 × 0.01 =
		// 5.12.
		canvas.DrawCircle(pos.X, pos.Y, Math.Min(_maxScale, scale / baseScale) * baseScale * _size, _paint);
	}
	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	protected virtual void Dispose(bool disposing) {
		if (disposing) {
			_paint.Dispose();
		}
	}
}

public class MapStyledPoiPointProvider : IMapPoiProvider, IDisposable {
	PoiStyle _style;
	string? _text;
	readonly PointF _point;
	readonly Path _path;
	readonly Paint _paint;
	readonly Paint _strokePaint;
	readonly Paint _textPaint;
	public MapStyledPoiPointProvider(float lat, float lon, Color mainColor, Color borderColor, Color textColor, PoiStyle style = PoiStyle.None, string? text = "") {
		_style = style;
		_text = text;
		_point = MapTileUtils.WorldToTilePos(new PointF(lon, lat), 0);
		_path = new();
		// Fill, border and text colours are forced to alpha 192, whatever alpha was passed.
		_paint = new() { Color = mainColor with { A = 192 } };
		_strokePaint = new() { Color = borderColor with { A = 192 } };
		_textPaint = new() {
			TextSize = 16,
			TextAlign = Paint.Align.Center!,
			Color = textColor with { A = 192 }
		};
	}
	public RectangleF? AABB => new(_point, SizeF.Empty);
	public void DrawContent(Canvas canvas, float scale, float baseScale) {
		ArgumentNullException.ThrowIfNull(canvas);
		var pos = _point.ToVector2() * baseScale;
		_paint.SetStyle(Paint.Style.Fill);
		// With the Icon flag set, a 0.016 × scale circle or rounded square is drawn with a border,
		// plus optional centred text. This branch wins even if Polygon is also set.
		if (_style.HasFlag(PoiStyle.Icon)) {
			_strokePaint.StrokeWidth = scale * .004f;
			if (_style.HasFlag(PoiStyle.Square)) {
				_path.Reset();
				_path.AddRoundRect(
					pos.X - scale * .016f, pos.Y - scale * .016f,
					pos.X + scale * .016f, pos.Y + scale * .016f,
					scale * .004f, scale * .004f, Path.Direction.Cw!
				);
				canvas.DrawPath(_path, _paint);
				_strokePaint.SetStyle(Paint.Style.Stroke);
				canvas.DrawPath(_path, _strokePaint);
			}
			else {
				canvas.DrawCircle(pos.X, pos.Y, scale * .016f, _paint);
				_strokePaint.SetStyle(Paint.Style.Stroke);
				canvas.DrawCircle(pos.X, pos.Y, scale * .016f, _strokePaint);
			}
			_textPaint.SetStyle(Paint.Style.Fill);
			if (_text is not null) {
				canvas.Save();
				// Scaling the canvas makes the fixed TextSize of 16 render as 16 × 0.0016 × scale.
				// The coordinates are divided by the same factor so the anchor still lands on pos.
				canvas.Scale(scale * .0016f, scale * .0016f);
				// Subtracting half of descent plus ascent centres the glyphs vertically on the
				// point, since ascent is negative.
				canvas.DrawText(_text, ((pos.X / scale) / .0016f), (pos.Y / scale / .0016f) - ((_textPaint.Descent() + _textPaint.Ascent()) / 2f), _textPaint);
				canvas.Restore();
			}
		}
		else if (!_style.HasFlag(PoiStyle.Polygon)) {
			if (_style.HasFlag(PoiStyle.Square)) {
				_path.Reset();
				_path.AddRoundRect(
					pos.X - scale * .005f, pos.Y - scale * .005f,
					pos.X + scale * .005f, pos.Y + scale * .005f,
					scale * .001f, scale * .001f, Path.Direction.Cw!
				);
				canvas.DrawPath(_path, _paint);
			}
			else {
				canvas.DrawCircle(pos.X, pos.Y, scale * .005f, _paint);
			}
		}
	}
	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	protected virtual void Dispose(bool disposing) {
		if (disposing) {
			_path.Dispose();
			_paint.Dispose();
			_strokePaint.Dispose();
			_textPaint.Dispose();
		}
	}
}

/// <summary>
/// Holds any number of polygons, each made of rings in zoom-0 tile coordinates, and draws them
/// filled and bordered only when the style has the Polygon flag.
/// </summary>
public class MapStyledPoiAreaProvider : IMapPoiProvider, IDisposable {
	float _width;
	float _maxScale;
	PoiStyle _style;
	RectangleF? m_aabb;
	readonly List<List<List<PointF>>> _vertices;
	readonly Paint _paint;
	readonly Paint _strokePaint;
	public MapStyledPoiAreaProvider(Color color, Color borderColor, float width = .002f, float maxScale = 1, PoiStyle style = PoiStyle.None) {
		_width = width;
		_maxScale = maxScale;
		_style = style;
		_vertices = [];
		// Fill alpha is capped at 128, so areas always stay at least half transparent.
		_paint = new Paint() { Color = color.A >= 128 ? color with { A = 128 } : color };
		_strokePaint = new Paint() { Color = borderColor };
	}
	public RectangleF? AABB => m_aabb;
	public void Add(IEnumerable<IEnumerable<PointF>> polygon) {
		ArgumentNullException.ThrowIfNull(polygon);
		List<List<PointF>> vertices = [];
		foreach (var subpolygon in polygon) {
			List<PointF> tileVertices = [];
			foreach (var vertex in subpolygon) {
				PointF tileVertex = MapTileUtils.WorldToTilePos(vertex, 0);
				tileVertices.Add(tileVertex);
				// The box grows one vertex at a time, starting as a zero-size box at the first
				// vertex. A polygon with no vertices still adds an empty entry but leaves the box
				// unchanged.
				if (m_aabb is RectangleF aabb) {
					m_aabb = MapTileUtils.UnionTileAABBs(aabb, new RectangleF(tileVertex, SizeF.Empty));
				}
				else {
					m_aabb = new(tileVertex, SizeF.Empty);
				}
			}
			vertices.Add(tileVertices);
		}
		_vertices.Add(vertices);
	}
	public void DrawContent(Canvas canvas, float scale, float baseScale) {
		// Returns before the null check, so without Polygon a null canvas is not rejected.
		if (!_style.HasFlag(PoiStyle.Polygon)) return;
		ArgumentNullException.ThrowIfNull(canvas);
		_paint.SetStyle(Paint.Style.Fill);
		// The border scales with zoom like MapPoiPointProvider's radius, capped at maxScale ×
		// baseScale × width.
		_strokePaint.StrokeWidth = Math.Min(_maxScale, scale / baseScale) * baseScale * _width;
		_strokePaint.SetStyle(Paint.Style.Stroke);
		foreach (var poly in _vertices) {
			// A fresh path is built per polygon on every draw and released by using.
			using var path = PolygonToPath(poly, baseScale);
			canvas.DrawPath(path, _paint);
			canvas.DrawPath(path, _strokePaint);
		}
	}
	public static Path PolygonToPath(IEnumerable<IEnumerable<PointF>> polygon, float baseScale) {
		ArgumentNullException.ThrowIfNull(polygon);
		var path = new Path();
		foreach (var subpolygon in polygon) {
			bool started = false;
			foreach (var vertex in subpolygon) {
				Vector2 pos = vertex.ToVector2() * baseScale;
				// Each ring starts its own contour with MoveTo. Contours are not closed with
				// Close, so a stroked ring shows its last edge only if the ring repeats its first
				// vertex.
				if (!started) {
					path.MoveTo(pos.X, pos.Y);
					started = true;
				}
				else {
					path.LineTo(pos.X, pos.Y);
				}
			}
		}
		return path;
	}
	public void Dispose() {
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	protected virtual void Dispose(bool disposing) {
		if (disposing) {
			_paint.Dispose();
			_strokePaint.Dispose();
		}
	}
}

/// <summary>
/// Polyline built incrementally from lat/lon points and stroked with round joins and caps.
/// </summary>
public class MapLineProvider : IMapPoiProvider, IDisposable {
	float _width;
	float _maxScale;
	RectangleF? m_aabb;
	readonly List<PointF> _vertices;
	readonly Paint _paint;
	readonly ScalablePath _path;
	public MapLineProvider(Color color, float width = .002f, float maxScale = 1f) {
		_width = width;
		_maxScale = maxScale;
		_vertices = [];
		_paint = new Paint() {
			Color = color,
			StrokeJoin = Paint.Join.Round,
			StrokeCap = Paint.Cap.Round,
		};
		// The path is kept in zoom-0 tile coordinates and scaled per draw by WithAppliedBaseScale.
		_path = new ScalablePath(new());
	}
	public RectangleF? AABB => m_aabb;
	public void Add(float lat, float lon) {
		var vertex = MapTileUtils.WorldToTilePos(new PointF(lon, lat), 0);
		_vertices.Add(vertex);
		if (_vertices.Count == 1) {
			m_aabb = new(vertex, SizeF.Empty);
			_path.Original.MoveTo(vertex.X, vertex.Y);
		}
		else {
			// m_aabb is set once the first vertex exists, so Value is present on this branch.
			m_aabb = MapTileUtils.UnionTileAABBs(m_aabb!.Value, new RectangleF(vertex, SizeF.Empty));
			_path.Original.LineTo(vertex.X, vertex.Y);
			// Returning to the first vertex closes the contour, which turns the line into a ring
			// with a proper join at the start.
			if (vertex == _vertices[0]) _path.Original.Close();
		}
	}
	public void DrawContent(Canvas canvas, float scale, float baseScale) {
		ArgumentNullException.ThrowIfNull(canvas);
		// Same capped zoom scaling as the other providers: the stroke stops widening once scale /
		// baseScale exceeds maxScale.
		_paint.StrokeWidth = Math.Min(_maxScale, scale / baseScale) * baseScale * _width;
		_paint.SetStyle(Paint.Style.Stroke);
		canvas.DrawPath(_path.WithAppliedBaseScale(baseScale), _paint);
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
