/*
 * Turns a severity value into an OkLch color: negative values keep hue 270 and fade chroma toward
 * zero, and non-negative values sweep the hue down by 240 per unit of severity. Lightness and
 * chroma are then scaled by the instance's multiplier. Two shared instances are created on first
 * use, one at 1 and one at 0.75.
 */
using Pellaren.EEW.Colors;
using System;

namespace Pellaren.EEW.Core.Colors {
	/// <summary>
	/// The default severity color mapping.
	/// </summary>
	/// <param name="brightnessMultiplier">The brightness multiplier.</param>
	public class DefaultSeverityColorMapping(float brightnessMultiplier = 1f) : ISeverityColorMapping {
		private float m_brightnessMultiplier = brightnessMultiplier;
		static DefaultSeverityColorMapping s_instance;
		static DefaultSeverityColorMapping s_secondaryInstance;

		/// <summary>
		/// Gets the default instance.
		/// </summary>
		public static DefaultSeverityColorMapping Instance {
			get { return s_instance ??= new DefaultSeverityColorMapping(); }
		}
		/// <summary>
		/// Gets the secondary default instance.
		/// </summary>
		public static DefaultSeverityColorMapping SecondaryInstance {
			get { return s_secondaryInstance ??= new DefaultSeverityColorMapping(0.75f); }
		}

		/// <inheritdoc/>
		public IColor From(float severity) {
			// Clamping NaN and values below -1 to -1 makes chroma exactly 0 in the negative
			// branch.
			if (float.IsNaN(severity) || severity < -1f) severity = -1f;
			if (severity < 0) {
				float l = 0.520f, c = 0.1853f * (1 + severity);
				ApplyMultiplier(m_brightnessMultiplier, ref l, ref c);
				return new OkLchColor(l, c, 270);
			}
			else {
				// With m = 0, lightness is 0.52 and chroma is 0.1853, the same as the negative
				// branch at 0, so colors join at severity 0. Lightness peaks at 0.88 when m = 6.
				float m = severity * 8;
				float l = -0.03f * m - 0.09f * float.Abs(m - 6) + 1.06f;
				float c = ((-0.00112f * m + 0.0207f) * m - 0.0841f) * m + 0.1853f;
				ApplyMultiplier(m_brightnessMultiplier, ref l, ref c);
				return new OkLchColor(l, c, 270 - 240 * severity);
			}
		}

		private static void ApplyMultiplier(float m, ref float l, ref float c) {
			// A negative multiplier scales lightness's distance from 1 instead. With a multiplier
			// of 0.75, lightness 0.52 becomes 0.39.
			if (m > 0) l *= m;
			else l = 1 + (1 - l) * m;
			c *= Math.Abs(m);
		}
	}
}
