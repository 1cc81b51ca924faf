/*
 * Reads two 76-by-97 float grids, P and S, from an embedded resource into a lazily created shared
 * instance. Public calls invert a grid for a given depth. They bisect over angle until the
 * bilinearly interpolated value matches the given distance.
 */
using Pellaren.EEW.Core.Resources;

namespace Pellaren.EEW.Core {
	public class WaveTimeCalculator {
		private static WaveTimeCalculator m_instance;
		public static WaveTimeCalculator Instance => m_instance ??= new WaveTimeCalculator();

		private readonly float[][] _pTable = new float[76][];
		private readonly float[][] _sTable = new float[76][];

		public WaveTimeCalculator() {
			using var stream = new MemoryStream(WaveTable.wave_table);
			using var br = new BinaryReader(stream);
			for (int i = 0; i < 76; i++) {
				var pTablei = _pTable[i] = new float[97];
				for (int n = 0; n < 97; n++) pTablei[n] = br.ReadSingle();
				var sTablei = _sTable[i] = new float[97];
				for (int n = 0; n < 97; n++) sTablei[n] = br.ReadSingle();
			}
		}

		public float CalculatePWaveAngleOrPercentage(float depth, float distance) => CalculateAngleOrPercentage(_pTable, depth, distance);
		public float CalculateSWaveAngleOrPercentage(float depth, float distance) => CalculateAngleOrPercentage(_sTable, depth, distance);

		private static float CalculateTime(float[][] table, float depth, float angle) {
			var xf = depth / 10f;
			var yf = MathF.Sqrt(angle) * 8f;
			// Depth 750 maps to row 75 and angle 144 to column 96 (sqrt 12 times 8), the last of
			// each. Inputs outside that grid give NaN.
			if (xf < 0f || yf < 0f || xf > 75f || yf > 96f) return float.NaN;
			// The last row and column are reached with a full weight on them from the one before.
			var x = Math.Min((int)xf, 74);
			var x1 = x + 1;
			var y = Math.Min((int)yf, 95);
			var y1 = y + 1;
			var t00 = table[x][y];
			var t01 = table[x][y1];
			var t10 = table[x1][y];
			var t11 = table[x1][y1];
			var xa = xf - x;
			var xb = 1 - xa;
			var ya = yf - y;
			var yb = 1 - ya;
			// For example, xf 2.25 and yf 3.5 weight t00 and t01 by 0.375 each, and t10 and t11 by
			// 0.125 each.
			return xb * yb * t00 + xb * ya * t01 + xa * yb * t10 + xa * ya * t11;
		}

		private static float CalculateAngleOrPercentage(float[][] table, float depth, float distance) {
			var surface = CalculateTime(table, depth, 0);
			// At or below the zero-angle value the result is a fraction of at most zero: distance
			// 5 against 20 gives -0.75.
			if (distance <= surface) return distance / surface - 1;
			float lo = 0;
			float hi = 144;
			float m = 0;
			// Bisection assumes values rise with angle and narrows 0..144 to under 0.0001.
			while (hi - lo > 0.0001f) {
				float mid = lo + (hi - lo) / 2;
				m = CalculateTime(table, depth, mid);
				if (float.IsNaN(m)) return float.NaN;
				else if (m < distance) lo = mid;
				else if (m > distance) hi = mid;
				else return mid;
			}
			// A last probe short by over 0.5 means the distance lies beyond the grid.
			if (distance - m > 0.5f) return float.NaN;
			return (lo + hi) / 2;
		}
	}
}
