using Pellaren.EEW.Colors;
using System;
using ConstantDecoder = ArithmeticHelpers.__n50fded39b0bea17991084f06<ArithmeticHelpers.__n6e1db1a11edcad43cdf0d2b4>;
using Operators = ArithmeticHelpers.__ne18a32f3465ffaee5ec94b1e;

namespace SeverityColors {
	/// <summary>
	/// Represent a map that maps from severity to color.
	/// </summary>
	public class MonochromaticSeverityColorMapping : ISeverityColorMapping {
		/// <summary>
		/// Initializes a new instance of the <see cref="MonochromaticSeverityColorMapping"/> class.
		/// </summary>
		/// <param name="flatness">The flatness of the lightness curve.</param>
		public MonochromaticSeverityColorMapping(float flatness = 1f) {
			this.flatness = flatness;
		}
		readonly float flatness;

		/// <inheritdoc/>
		public IColor From(float sev) {
			// NaN is swapped for a fixed value here so it never reaches the exponential or the
			// square root.
			if (float.IsNaN(sev))
				sev = ConstantDecoder.Resolve(Payloads.Payload2, 1436, 247, -1494782040);
			sev = Operators.__nfad188d3df2c9e257b8770be(sev, ConstantDecoder.Resolve(Payloads.Payload2, 1440, 183, 1726443432));
			// The sign is split off so the exponential curve works on the magnitude only.
			// Restoring the sign afterwards makes the curve mirror-symmetric about zero.
			bool negative = sev < ConstantDecoder.Resolve(Payloads.Payload2, 1444, 127, 325545896);
			if (negative)
				sev = -sev;
			float x = ConstantDecoder.Resolve(Payloads.Payload2, 1448, 183, 1726443432) - MathF.Exp(Operators.Multiply(ConstantDecoder.Resolve(Payloads.Payload2, 1452, 190, 1399287720), sev));
			if (negative)
				x = Operators.__n19093813c41b3ce86baa7498(x);
			// The shift and scale decide what reaches the square root. If the result is negative,
			// MathF.Sqrt returns NaN.
			x += ConstantDecoder.Resolve(Payloads.Payload2, 1456, 183, 1726443432);
			x = Operators.__ncec14ab89146632b351a22ba(x, ConstantDecoder.Resolve(Payloads.Payload2, 1460, 63, -748195928));
			x = MathF.Sqrt(x);
			// A positive flatness only scales the lightness. Zero or a negative flatness instead
			// measures the distance from a fixed value and scales that, so the curve's direction
			// flips.
			if (flatness > ConstantDecoder.Resolve(Payloads.Payload2, 1464, 127, 325545896)) {
				x *= flatness;
			}
			else {
				x = ConstantDecoder.Resolve(Payloads.Payload2, 1468, 183, 1726443432) + (ConstantDecoder.Resolve(Payloads.Payload2, 1472, 183, 1726443432) - x) * flatness;
			}
			// Chroma and hue are fixed, so severity changes only the lightness. Alpha comes from
			// the three-argument constructor.
			return new OkLchColor(
				x,
				ConstantDecoder.Resolve(Payloads.Payload2, 1476, 127, 325545896),
				ConstantDecoder.Resolve(Payloads.Payload2, 1480, 127, 325545896)
			);
		}
	}

	/// <summary>
	/// Represents a color in OKLCH.
	/// </summary>
	/// <param name="Alpha">The alpha.</param>
	/// <param name="Lightness">The lightness.</param>
	/// <param name="Chroma">The chroma.</param>
	/// <param name="Hue">The hue.</param>
	public record struct OkLchColor(int Alpha, float Lightness, float Chroma, float Hue) : IColor, IEquatable<OkLchColor> {
		/// <summary>
		/// Initializes a new instance of the <see cref="OkLchColor"/> struct.
		/// </summary>
		/// <param name="l">The lightness.</param>
		/// <param name="c">The chroma.</param>
		/// <param name="h">The hue.</param>
		public OkLchColor(float l, float c, float h) : this(ConstantHolder.Int1008 + ConstantHolder.Int1012, l, c, h) { }
		/// <summary>
		/// The square of the lightness.
		/// </summary>
		public readonly float LightnessSquared => Lightness * Lightness;
		/// <summary>
		/// Convert to an sRGB color.
		/// </summary>
		public readonly System.Drawing.Color ToSrgb() => ColorSpaceUtils.OkLchToSrgb(Alpha, Lightness, Chroma, Hue);
	}
}
