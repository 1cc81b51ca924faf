using Pellaren.Common.Compat;
using System;
using System.Text;

namespace Pellaren.EEW.Core.Map {
	/// <summary>
	/// The index of a map tile.
	/// </summary>
	/// <param name="X">The X index.</param>
	/// <param name="Y">The Y index.</param>
	/// <param name="Z">The zoom level.</param>
	public record struct MapTileIndex(int X, int Y, int Z) {
		/// <summary>
		/// Gets the normalized X index.
		/// </summary>
		public int NX { get { return N(X); } }
		/// <summary>
		/// Gets the normalized Y index.
		/// </summary>
		public int NY { get { return N(Y); } }
		/// <summary>
		/// Wraps into 0 to 2^Z - 1. C# % keeps the sign of the dividend, hence the correction: at Z
		/// = 2, -1 becomes 3 and 5 becomes 1.
		/// </summary>
		private int N(int i) {
			int m = 1 << Z;
			i %= m;
			if (i < 0) i += m;
			return i;
		}
		/// <summary>
		/// Creates a new <see cref="MapTileIndex"/> instance whose <see cref="Z"/> is converted to a specified zoom level.
		/// </summary>
		/// <param name="z">Zoom level to be converted.</param>
		/// <param name="rounding">The rounding function for the new <see cref="X"/> and <see cref="Y"/> values.</param>
		/// <returns>The new <see cref="MapTileIndex"/> instance.</returns>
		public MapTileIndex ZoomToLevel(int z, Func<double, double> rounding) {
			ThrowHelper.ThrowIfNull(rounding, nameof(rounding));
			if (z == Z) return this;
			int srcScale = 1 << Z;
			int dstScale = 1 << z;
			// Scales by 2^(z - Z) and rounds before the int cast, so Floor turns -0.5 into -1
			// where a bare cast gives 0. Example: X = 5 from Z = 4 to 3 is 2.5, which Floor makes
			// 2 and Ceiling makes 3.
			return new(
				(int)rounding((double)X / srcScale * dstScale),
				(int)rounding((double)Y / srcScale * dstScale),
				z
			);
		}
		/// <summary>
		/// Creates a new <see cref="MapTileIndex"/> instance whose <see cref="X"/> and <see cref="Y"/> are normalized.
		/// </summary>
		/// <returns>The new <see cref="MapTileIndex"/> instance.</returns>
		public MapTileIndex Normalized() {
			return new(NX, NY, Z);
		}
		/// <inheritdoc/>
		public override string ToString() {
			// Follows the usual record layout, with NX and NY added.
			var builder = new StringBuilder();
			builder.Append("MapTileIndex");
			builder.Append(" { ");
			if (PrintMembers(builder)) builder.Append(' ');
			builder.Append('}');
			return builder.ToString();
		}
		private bool PrintMembers(StringBuilder builder) {
			builder.Append("X = ");
			builder.Append(X.ToString());
			builder.Append(", Y = ");
			builder.Append(Y.ToString());
			builder.Append(", Z = ");
			builder.Append(Z.ToString());
			builder.Append(", NX = ");
			builder.Append(NX.ToString());
			builder.Append(", NY = ");
			builder.Append(NY.ToString());
			return true;
		}
	}
}
