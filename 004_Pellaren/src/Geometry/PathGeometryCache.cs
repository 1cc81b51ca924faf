/*
 * Projects geographic coordinates into Web Mercator space and turns line and polygon geometries
 * into SkiaSharp paths, each with an anchor point and a bounding box. GetPath is the entry point:
 * it returns a cached result, or it dispatches on the geometry's runtime type to a builder and
 * stores what that builder returns. Builders call a BuildGeometry overload that draws into a
 * shared SKPath and reports the length, anchor and box of one part. Multi-part builders then merge
 * those per-part results. Empty input ends in an ArgumentException.
 */
using Pellaren.Common.Buffers;
using Pellaren.EEW.Features;
using Pellaren.EEW.MapElement;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Geometry {
	public static class CoordinateExtensions {
		/// <summary>
		/// Web Mercator with a world 256 * 2^zoom units wide, with latitude clamped to the
		/// projection's limit. At zoom 0 the coordinate (0, 0) maps to (128, 128): 180/360*256 =
		/// 128, and log(tan 0 + 1/cos 0) = 0 gives (1 - 0)/2*256 = 128.
		/// </summary>
		public static SKPoint ToSkPoint(this Coordinates self, int zoom = 0) {
			self.Latitude = Math.Clamp(self.Latitude, -85.051129, 85.051129);
			return new SKPoint(
				(float)((self.Longitude + 180) / 360 * (1 << (zoom + 8))),
				(float)((1 - Math.Log(Math.Tan(self.Latitude * Math.PI / 180) + 1 / Math.Cos(self.Latitude * Math.PI / 180)) / Math.PI) / 2 * (1 << (zoom + 8)))
			);
		}

		/// <summary>
		/// Same projection as ToSkPoint, but it keeps double precision in a GeoPoint.
		/// </summary>
		public static GeoPoint ToProjected(this Coordinates self, int zoom = 0) {
			self.Latitude = Math.Clamp(self.Latitude, -85.051129, 85.051129);
			return new GeoPoint(
				(self.Longitude + 180) / 360 * (1 << (zoom + 8)),
				(1 - Math.Log(Math.Tan(self.Latitude * Math.PI / 180) + 1 / Math.Cos(self.Latitude * Math.PI / 180)) / Math.PI) / 2 * (1 << (zoom + 8)));
		}

		public static Vector2 ToVector2(this SKPoint self) {
			return new Vector2(self.X, self.Y);
		}
	}

	partial class PathProjector {
		static PathProjector _instance;
		public static PathProjector Instance {
			// Created lazily on first access.
			get => _instance ??= new PathProjector();
		}

		/// <summary>
		/// Each geometry key maps to its built path, anchor and bounding box. Entries are added
		/// only in GetPath.
		/// </summary>
		readonly Dictionary<Pellaren.EEW.Features.Geometry, (SKPath, SKPoint, SKRect)> _cache = [];
		/// <summary>
		/// On a cache hit this returns the stored SKPath instance itself, so every caller asking
		/// for an equal key shares one path object.
		/// </summary>
		public SKPath GetPath(PathGeometry geometry, out SKPoint anchor, out SKRect boundingBox) {
			if (_cache.TryGetValue(geometry, out var entry)) {
				(anchor, boundingBox) = (entry.Item2, entry.Item3);
				return entry.Item1;
			}
			var path = BuildPath(geometry, out anchor, out boundingBox);
			_cache[geometry] = (path, anchor, boundingBox);
			return path;
		}

		static SKPath BuildPath(PathGeometry geometry, out SKPoint anchor, out SKRect boundingBox) {
			// Any other subtype throws NotSupportedException, and GetPath caches nothing for it.
			return geometry switch {
				LineString x => BuildLineString(x, out anchor, out boundingBox),
				Polygon x => BuildPolygon(x, out anchor, out boundingBox),
				MultiLineString x => BuildMultiLineString(x, out anchor, out boundingBox),
				MultiPolygon x => BuildMultiPolygon(x, out anchor, out boundingBox),
				_ => throw new NotSupportedException(),
			};
		}

		static SKPath BuildLineString(LineString geometry, out SKPoint anchor, out SKRect boundingBox) {
			var path = new SKPath();
			BuildGeometry(geometry.Coordinates, path, out anchor, out boundingBox, out _);
			return path;
		}

		static SKPath BuildMultiLineString(MultiLineString geometry, out SKPoint anchor, out SKRect boundingBox) {
			SKPoint anchor_ = new();
			SKRect? boundingBox_ = null;
			// Starting at NegativeInfinity lets the first part win even when its length is zero.
			// The anchor then follows the longest line.
			double maxLength = double.NegativeInfinity, length;
			var path = new SKPath();
			foreach (var i in geometry.Coordinates) {
				BuildGeometry(i, path, out var anchor__, out var boundingBox__, out length);
				if (length > maxLength) {
					maxLength = length;
					anchor_ = anchor__;
				}
				// The overall box is the union of every part's box.
				boundingBox_ = boundingBox_.HasValue ? Pellaren.EEW.MapElement.MapHelpers.UnionAABBs(boundingBox_.Value, boundingBox__) : boundingBox__;
			}
			if (!boundingBox_.HasValue) throw new ArgumentException("Empty multi-linestring");
			boundingBox = boundingBox_.Value;
			anchor = anchor_;
			return path;
		}

		/// <summary>
		/// Segment queues are pooled so that each BuildGeometry call does not allocate a new queue.
		/// </summary>
		static readonly SimpleObjectPool<Queue<(GeoPoint cur, double curLen)>> SEGMENT_QUEUE_POOL = new(16);

		static void BuildGeometry(IEnumerable<Coordinates> coordinates, SKPath to, out SKPoint anchor, out SKRect boundingBox, out double length) {
			var queue = SEGMENT_QUEUE_POOL.Rent();
			anchor = new();
			length = 0;
			double lastLen = 0;
			SKRect? boundingBox_ = null;
			GeoPoint last = default;
			foreach (var i in coordinates) {
				var cur = i.ToProjected(325545896 + ConstantHolder.Int808);
				var curRect = SKRect.Create(cur.ToSKPoint(), SKSize.Empty);
				// The first point opens a new subpath with MoveTo, so parts drawn into one shared
				// SKPath stay disconnected. The first point also seeds the anchor and the box.
				if (!boundingBox_.HasValue) {
					to.MoveTo(cur.ToSKPoint());
					anchor = cur.ToSKPoint();
					boundingBox_ = curRect;
				}
				else {
					to.LineTo(cur.ToSKPoint());
					double diffX = cur.X - last.X;
					double diffY = cur.Y - last.Y;
					var curLen = Math.Sqrt(diffX * diffX + diffY * diffY);
					length += curLen;
					boundingBox_ = MapHelpers.UnionAABBs(boundingBox_.Value, curRect);
					// The queue keeps segments in order with their end point and length. A segment
					// is removed once the anchor has moved past it.
					queue.Enqueue((cur, curLen));
				}
				// This advances the anchor to the end of each segment whose cumulative end,
				// lastLen plus its length, falls below the threshold. lastLen tracks the distance
				// already passed.
				while (queue.TryPeek(out var front) && lastLen + front.curLen < length / ConstantHolder.Double920) {
					queue.Dequeue();
					lastLen += front.curLen;
					anchor = front.cur.ToSKPoint();
				}
				last = cur;
			}
			// This interpolates along the first remaining segment toward half the total length.
			// For example, with lastLen 4, a remaining segment of 6 and a total of 10, step = (5 -
			// 4)/6 ≈ 0.17.
			if (queue.TryPeek(out var back)) {
				var step = (length / 2 - lastLen) / back.curLen;
				anchor = new SKPoint(
					(float)((1 - step) * anchor.X + step * back.cur.X),
					(float)((1 - step) * anchor.Y + step * back.cur.Y)
				);
			}
			// The queue is cleared so the next renter starts empty. It is returned before the
			// empty-input throw, so a failing call does not keep it.
			queue.Clear();
			SEGMENT_QUEUE_POOL.Return(queue);
			if (!boundingBox_.HasValue) throw new ArgumentException("Empty line-string");
			boundingBox = boundingBox_.Value;
		}

		static SKPath BuildPolygon(Polygon geometry, out SKPoint anchor, out SKRect boundingBox) {
			var path = new SKPath();
			BuildGeometry(geometry.Coordinates, path, out anchor, out boundingBox, out _);
			return path;
		}

		static SKPath BuildMultiPolygon(MultiPolygon geometry, out SKPoint anchor, out SKRect boundingBox) {
			var path = new SKPath();
			anchor = new SKPoint();
			double totalLength = 0;
			SKRect? boundingBox_ = null;
			foreach (var i in geometry.Coordinates) {
				BuildGeometry(i, path, out var anchor__, out var boundingBox__, out var length);
				if (!boundingBox_.HasValue) {
					totalLength = length;
					anchor = anchor__;
					boundingBox_ = boundingBox__;
				}
				else {
					totalLength += length;
					// The weight is this polygon's share of the accumulated length. For lengths 10
					// then 30, the weight is 30/40 = 0.75.
					var weight = length / totalLength;
					anchor = new SKPoint(
						(float)((ConstantHolder.Double992 - weight) * anchor.X + weight * anchor__.X),
						(float)((ConstantHolder.Double992 - weight) * anchor.Y + weight * anchor__.Y)
					);
					boundingBox_ = Pellaren.EEW.MapElement.MapHelpers.UnionAABBs(boundingBox_.Value, boundingBox__);
				}
			}
			if (!boundingBox_.HasValue) throw new ArgumentException("Empty multi-polygon");
			boundingBox = boundingBox_.Value;
			return path;
		}

		/// <summary>
		/// Handles a polygon given as rings. The first ring sets the anchor, the length and the
		/// box, and later rings only adjust the anchor and the length.
		/// </summary>
		static void BuildGeometry(IEnumerable<IEnumerable<Coordinates>> coordinates, SKPath to, out SKPoint anchor, out SKRect boundingBox, out double length) {
			anchor = new();
			length = 0;
			SKRect? boundingBox_ = null;
			foreach (var i in coordinates) {
				BuildRing(i, to, out var anchor_, out var boundingBox_0, out var length_);
				// Only the first ring supplies the bounding box; later rings are not unioned into
				// it.
				if (!boundingBox_.HasValue) {
					anchor = anchor_;
					length = length_;
					boundingBox_ = boundingBox_0;
				}
				else if (length != ConstantHolder.Double1000) {
					var weight = length_ / length;
					anchor = new SKPoint(
						(float)((ConstantHolder.Double992 + weight) * anchor.X - weight * anchor_.X),
						(float)((ConstantHolder.Double992 + weight) * anchor.Y - weight * anchor_.Y)
					);
					// Each later ring's length is subtracted from the running length, which then
					// serves as the divisor for the next ring's weight.
					length -= length_;
				}
			}
			if (!boundingBox_.HasValue) throw new ArgumentException("Empty polygon");
			boundingBox = boundingBox_.Value;
		}
	}
}
