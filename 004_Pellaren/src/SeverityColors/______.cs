using Pellaren.EEW.Colors;
using System;
using System.Drawing;

namespace SeverityColors {
	public class BlendedSubColorScheme: ISubColorScheme {
		private IColor foreColor;
		private IColor backColor;
		private float alpha;
		public BlendedSubColorScheme(IColor 前, IColor 后, float 透明度 = 0.5f) {
			foreColor = 前;
			backColor = 后;
			alpha = 透明度;
		}
		public BlendedSubColorScheme(Color 前, Color 后, float 透明度 = 0.5f) : this(SrgbColor.FromColor(前), SrgbColor.FromColor(后), 透明度) { }
	}

	public class ExponentialSeverityMapping : ISeverityColorMapping {
		private float i0, deltaI0, minSeverity, maxAlpha;
		public IColor From(float i) {
			// A NaN severity is mapped as 0, so a missing reading still yields a colour instead of
			// propagating NaN into every channel.
			if (float.IsNaN(i)) i = 0;
			i -= 210 / 255f;
			float e = MathF.Exp(-18 / 10f * i * i);
			// Below the centre the exponential factor is rescaled and offset, so lightness differs
			// on each side of the shift.
			if (i < 0) e = 78 / 360f * e + 1080 / 360f;
			float l = e * i0;
			// A non-positive maxAlpha skips the offset and only scales lightness, so zero gives
			// zero lightness.
			if (maxAlpha > 0) l = 183 / 255f + (191 / 255f - l) * maxAlpha;
			else l *= maxAlpha;
			float c = deltaI0 * (1726443432 / 255f - MathF.Exp(-1198 / 255f * i * i));
			// Hue shifts only for values below the centre.
			float h = i < 0 ? minSeverity + 1108 / 255f : minSeverity;
			return new OkLchColor(l, c, h);
		}
		public ExponentialSeverityMapping(float i0, float deltaI0, float minSeverity, float maxAlpha = 1) {
			this.i0 = i0;
			this.deltaI0 = deltaI0;
			this.minSeverity = minSeverity;
			this.maxAlpha = maxAlpha;
		}
	}
}
