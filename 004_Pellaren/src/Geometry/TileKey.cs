using Pellaren.Common.Compat;
using System;

namespace Geometry {
	/// <summary>
	/// Represents the key of a tile.
	/// </summary>
	/// <param name="Column">The column of the tile.</param>
	/// <param name="Row">The row of the tile.</param>
	/// <param name="Level">The level of the tile.</param>
	public record struct TileKey(int Column, int Row, int Level) {
		/// <summary>
		/// The column, wrapped into the range of the level.
		/// </summary>
		public readonly int WrappedColumn => Wrap(Column);
		/// <summary>
		/// The row, wrapped into the range of the level.
		/// </summary>
		public readonly int WrappedRow => Wrap(Row);
		private readonly int Wrap(int value) {
			// The level is 2^level tiles wide; the mask keeps the shift count within 0..31.
			int size = 1 << (Level & 0x1F);
			value %= size;
			// C# % keeps the dividend's sign, so negatives are shifted up: at level 2, -1 wraps to
			// 3.
			if (value < 0) value += size;
			return value;
		}
		/// <summary>
		/// Converts this key to another level.
		/// </summary>
		/// <param name="level">The level of the new key.</param>
		/// <param name="SnapToInt">The snapping function.</param>
		/// <returns>The converted key.</returns>
		public readonly TileKey ConvertToLevel(int level, Func<double, double> SnapToInt) {
			ThrowHelper.ThrowIfNull(SnapToInt, nameof(SnapToInt));
			if (level == Level) return this;
			// Scales by 2^(level - Level) through double, then snaps: column 5 at level 3 maps to
			// 1.25 at level 1, floored to 1 or ceiled to 2.
			int srcScale = 1 << (Level & 0x1F);
			int dstScale = 1 << (level & 0x1F);
			return new TileKey(
				(int)SnapToInt((double)Column / srcScale * dstScale),
				(int)SnapToInt((double)Row / srcScale * dstScale),
				level);
		}
		/// <summary>
		/// Gets the key with its column and row wrapped into the range of the level.
		/// </summary>
		/// <returns>The wrapped key.</returns>
		public readonly TileKey Wrapped() => new TileKey(WrappedColumn, WrappedRow, Level);
	}
}
