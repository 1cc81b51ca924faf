/*
 * Holds an unscaled path and hands it out scaled by a base scale, writing into one reused owned
 * path; a scale of 1 returns the original, and disposing releases both.
 */
using Android.Graphics;
using Path = Android.Graphics.Path;

namespace Pellaren.EEW.Android.Map {
	internal sealed record ScalablePath(Path Original) : IDisposable {
		readonly Path _scaled = new();

		public void Dispose() {
			Original.Dispose();
			_scaled.Dispose();
		}

		public Path WithAppliedBaseScale(float baseScale) {
			if (baseScale == 1) return Original;
			using var matrix = new Matrix();
			matrix.SetScale(baseScale, baseScale);
			Original.Transform(matrix, _scaled);
			return _scaled;
		}
	};
}
