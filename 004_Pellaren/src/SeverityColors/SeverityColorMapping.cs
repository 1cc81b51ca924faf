/*
 * Maps a float severity value to an OkLch color. Values below one threshold get a fixed lightness
 * and hue, with chroma growing linearly. Values above it are scaled to x, which drives a
 * piecewise-linear lightness, a cubic chroma and a linearly changing hue. Each instance then
 * adjusts lightness and chroma by its base lightness. Two shared instances with different base
 * lightness are created on first access.
 */
using Pellaren.EEW.Colors;
using System;
using Constants = ArithmeticHelpers.ConstantDecoder<ArithmeticHelpers.FloatTag>;
using Operations = ArithmeticHelpers.Operations;

namespace SeverityColors {
	public class SeverityColorMapping : ISeverityColorMapping {
		/// <summary>
		/// The per-instance factor applied in AdjustLightness to every color From returns.
		/// </summary>
		private float _baseLightness;
		public SeverityColorMapping(float baseLightness = 1) {
			_baseLightness = baseLightness;
		}
		static SeverityColorMapping defaultMapping, alternateMapping;
		public static SeverityColorMapping DefaultMapping { get {
			if (defaultMapping == null) defaultMapping = new SeverityColorMapping(Constants.Resolve(Payloads.Payload2, 504, 183, 1726443432));
			return defaultMapping;
		} }
		public static SeverityColorMapping AlternateMapping { get {
			if (alternateMapping == null) alternateMapping = new SeverityColorMapping(Constants.Resolve(Payloads.Payload2, 508, 239, 1554476968));
			return alternateMapping;
		} }
		public IColor From(float value) {
			// NaN and values under the lower bound are replaced with a floor value, so NaN never
			// reaches the formulas.
			if (float.IsNaN(value) || value < Constants.Resolve(Payloads.Payload2, 512, 55, -421040216))
				value = Constants.Resolve(Payloads.Payload2, 516, 55, -421040216);
			float h, c, l;
			if (value < Constants.Resolve(Payloads.Payload2, 520, 127, 325545896)) {
				l = Constants.Resolve(Payloads.Payload2, 524, 122, -1395861968);
				c = Constants.Resolve(Payloads.Payload2, 528, 97, -1968830176) * Operations.Add2(Constants.Resolve(Payloads.Payload2, 532, 183, 1726443432), value);
				h = Constants.Resolve(Payloads.Payload2, 536, 18, 190345128);
			}
			else {
				float x = Operations.Multiply(value, Constants.Resolve(Payloads.Payload2, 540, 44, 1684500392));
				// A linear rise minus an absolute-value term puts a kink in lightness where x
				// equals the constant inside MathF.Abs.
				l = Operations.Add2(
					Operations.Multiply(Constants.Resolve(Payloads.Payload2, 544, 151, -336086269), x)
					- Constants.Resolve(Payloads.Payload2, 548, 172, 926436196) * MathF.Abs(x - Constants.Resolve(Payloads.Payload2, 552, 101, 1378316200)),
					Constants.Resolve(Payloads.Payload2, 556, 102, -1897528580));
				// A cubic in x written in nested form: ((a·x + b)·x − c)·x + d.
				c = (Operations.Multiply(Operations.Add2(Operations.Multiply(Constants.Resolve(Payloads.Payload2, 560, 52, 1860008667), x), Constants.Resolve(Payloads.Payload2, 564, 3, -695350652)), x)
					- Constants.Resolve(Payloads.Payload2, 568, 150, 1000477875)) * x
					+ Constants.Resolve(Payloads.Payload2, 572, 97, -1968830176);
				// Hue changes linearly with the unscaled value, not with x.
				h = Operations.Subtract(Constants.Resolve(Payloads.Payload2, 576, 18, 190345128), Operations.Multiply(Constants.Resolve(Payloads.Payload2, 580, 28, 1484222376), value));
			}
			AdjustLightness(_baseLightness, ref l, ref c);
			return new OkLchColor(l, c, h);
		}
		private static void AdjustLightness(float scale, ref float lightness, ref float chroma) {
			// Scales above the threshold multiply lightness directly. Otherwise lightness becomes
			// a constant plus scale times the gap between a second constant and the lightness.
			if (scale > Constants.Resolve(Payloads.Payload2, 584, 127, 325545896)) {
				lightness = lightness * scale;
			}
			else {
				lightness = Operations.Add2(Constants.Resolve(Payloads.Payload2, 588, 183, 1726443432), Operations.Multiply(Operations.Subtract(Constants.Resolve(Payloads.Payload2, 592, 183, 1726443432), lightness), scale));
			}
			// Using the absolute scale keeps a negative scale from making chroma negative.
			chroma = chroma * MathF.Abs(scale);
		}
	}
}
