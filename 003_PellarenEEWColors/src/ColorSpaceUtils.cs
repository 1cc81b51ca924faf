using System;
using System.Drawing;

namespace Pellaren.EEW.Colors {
	/// <summary>
	/// Utilities for color space conversion.
	/// https://www.shadertoy.com/view/WtGXzD
	/// </summary>
	public static class ColorSpaceUtils {
		/// <summary>
		/// Converts a color from OKLCH to sRGB.
		/// </summary>
		/// <param name="A">The input alpha channel.</param>
		/// <param name="L">The input lightness.</param>
		/// <param name="c">The input chroma.</param>
		/// <param name="h">The input hue in degrees.</param>
		/// <returns>The sRGB color.</returns>
		public static Color OkLchToSrgb(int A, float L, float c, float h) {
			// Degrees to radians, so 180° becomes π. At h = 90° this gives a = 0 and b = c.
			var h1 = h / 180f * MathF.PI;
			var a = c * MathF.Cos(h1);
			var b = c * MathF.Sin(h1);
			return OkLabToSrgb(A, L, a, b);
		}
		private static Color OkLabToSrgb(int A,
			float L, float a, float b
		) {
			var lRoot = L + +.3963377774f * a + +.2158037573f * b;
			var mRoot = L + -.1055613458f * a + -.0638541728f * b;
			var sRoot = L + -.0894841775f * a + -1.2914855480f * b;
			// Cubing undoes the cube root in OKLab and gives linear LMS values before the matrix
			// to linear sRGB.
			var lLinear = lRoot * lRoot * lRoot;
			var mLinear = mRoot * mRoot * mRoot;
			var sLinear = sRoot * sRoot * sRoot;
			return Color.FromArgb(A,
				LinearSrgbToSrgb(+4.0767416621f * lLinear + -3.3077115913f * mLinear + +.2309699292f * sLinear),
				LinearSrgbToSrgb(-1.2684380046f * lLinear + +2.6097574011f * mLinear + -.3413193965f * sLinear),
				LinearSrgbToSrgb(-0.0041960863f * lLinear + -.7034186147f * mLinear + +1.7076147010f * sLinear));
		}
		private static int LinearSrgbToSrgb(float c) {
			var ab = MathF.Abs(c);
			if (ab > .0031308)
				return Math.Clamp((int)(((c == 0 ? 1 : MathF.Sign(c)) * (1.055f * MathF.Pow(ab, 1 / 2.4f) - .055f)) * 0x100), 0, 0xff);
			// Linear segment for values near zero.
			return Math.Clamp((int)(c * 12.92f * 0x100), 0, 0xff);
		}
	}
}
