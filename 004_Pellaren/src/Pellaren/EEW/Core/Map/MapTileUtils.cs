using System;
using System.Drawing;

namespace Pellaren.EEW.Core.Map {
	/// <summary>
	/// Provides a set of static methods for operating map tiles.
	/// </summary>
	public static class MapTileUtils {
		/// <summary>
		/// Converts world position (in degrees) to tile position under a specified zoom level.
		/// </summary>
		/// <param name="val">The world position in degrees.</param>
		/// <param name="z">The zoom level for calculation.</param>
		/// <returns>Corresponding tile position under the specified zoom level.</returns>
		public static PointF WorldToTilePos(PointF val, int z = 0) {
			// Web Mercator. The clamp keeps tan and 1/cos finite near the poles.
			val.Y = Math.Clamp(val.Y, -86, 86);
			// Output is in tiles at zoom z. At z = 0 one tile spans the world and (0°, 0°) maps to
			// (0.5, 0.5). Y grows southward.
			return new(
				(float)((val.X + 180d) / 360 * (1 << z)),
				(float)((1 - Math.Log(
					Math.Tan(val.Y * Math.PI / 180) +
					1 / Math.Cos(val.Y * Math.PI / 180)
				) / Math.PI) / 2 * (1 << z))
			);
		}
		/// <summary>
		/// Unites two rectangles, handling wraparound at the date line.
		/// </summary>
		/// <param name="a">The first rectangle.</param>
		/// <param name="b">The second rectangle.</param>
		/// <returns>A rectangle containing both <paramref name="a"/> and <paramref name="b"/>.</returns>
		public static RectangleF UnionTileAABBs(RectangleF a, RectangleF b) {
			var cenA = a.X + a.Width / 2;
			var cenB = b.X + b.Width / 2;
			// Works in zoom-0 units, where the world is 1 wide. Centres half a world apart are
			// taken to straddle the date line, and one rectangle moves one world east. Example: a
			// at 0.95 and b at 0.01 moves b to 1.01, so the union can exceed 1.
			if (Math.Abs(cenA - cenB) >= 0.5) { // Crossing date line
				if (a.X < 0.5) a.X += 1f;
				else b.X += 1f;
			}
			return RectangleF.Union(a, b);
		}
	}
}
