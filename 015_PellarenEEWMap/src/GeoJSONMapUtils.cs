using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Pellaren.Common.Compat;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.Map {
	/// <summary>
	/// Provides utilities for creating <see cref="Map"/> from GeoJSON data.
	/// </summary>
	public static class GeoJSONMapUtils {
		/// <summary>
		/// Converts a GeoJSON <see cref="Position"/> to a <see cref="PointF"/>.
		/// </summary>
		/// <param name="v">The position.</param>
		public static PointF ToPoint(this Position v) {
			// X takes longitude and Y takes latitude, so (lon 139.7, lat 35.7) becomes (139.7,
			// 35.7); doubles are narrowed to float precision.
			return new PointF((float)v.Longitude, (float)v.Latitude);
		}
		/// <summary>
		/// Converts an array of GeoJSON <see cref="Position"/> to a line of <see cref="PointF"/>.
		/// </summary>
		/// <param name="v">The coordinates.</param>
		public static IEnumerable<PointF> ToLine(Position[] v) {
			// The result is lazy: positions are read only when the sequence is enumerated, so
			// later changes to the array show up.
			return v.Select(ToPoint);
		}
		/// <summary>
		/// Converts a GeoJSON <see cref="LineString"/> to a line of <see cref="PointF"/>.
		/// </summary>
		/// <param name="v">The geometry.</param>
		public static IEnumerable<PointF> ToLine(LineString v) {
			ThrowHelper.ThrowIfNull(v);
			return ToLine(v.Coordinates);
		}
		/// <summary>
		/// Converts a GeoJSON <see cref="Geometry"/> to a multi-line, represented using lines of <see cref="PointF"/>.
		/// </summary>
		/// <param name="v">The geometry.</param>
		public static IEnumerable<IEnumerable<PointF>> ToMultiLine(this Geometry v) {
			// A null geometry yields an empty multi-line instead of throwing, unlike the
			// LineString overload.
			if (v == null) return [];
			// A single LineString is wrapped as a one-line multi-line so callers handle both forms
			// the same way.
			if (v is LineString l) return [ToLine(l)];
			else if (v is MultiLineString ml) return ml.Coordinates.Select(ToLine);
			else throw new ArgumentException("Not a line geometry.");
		}
		/// <summary>
		/// Converts an array of GeoJSON <see cref="Position"/> to a polygon, represented using lines of <see cref="PointF"/>.
		/// </summary>
		/// <param name="v">The coordinates.</param>
		public static IEnumerable<IEnumerable<PointF>> ToPolygon(this Position[][] v) {
			// Each ring keeps its order, so the first line is the outer ring as GeoJSON stores it.
			return v.Select(ToLine);
		}
		/// <summary>
		/// Converts a GeoJSON <see cref="Polygon"/> to a polygon, represented using lines of <see cref="PointF"/>.
		/// </summary>
		/// <param name="v">The geometry.</param>
		public static IEnumerable<IEnumerable<PointF>> ToPolygon(this Polygon v) {
			ThrowHelper.ThrowIfNull(v);
			return ToPolygon(v.Coordinates);
		}
		/// <summary>
		/// Converts a GeoJSON <see cref="Geometry"/> to a multi-polygon, represented using polygons, represented using lines of <see cref="PointF"/>.
		/// </summary>
		/// <param name="v">The geometry.</param>
		public static IEnumerable<IEnumerable<IEnumerable<PointF>>> ToMultiPolygon(this Geometry v) {
			// Null gives an empty multi-polygon; any non-polygon geometry throws.
			if (v == null) return [];
			if (v is Polygon p) return [ToPolygon(p)];
			else if (v is MultiPolygon mp) return mp.Coordinates.Select(ToPolygon);
			else throw new ArgumentException("Not a polygon geometry.");
		}
	}
}
