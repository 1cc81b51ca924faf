/*
 * Maps a severity index to a grey OKLCH color whose lightness rises from 0 toward 1 around index
 * 1, then applies the brightness setting.
 */
using Pellaren.Common;
using Pellaren.EEW.Colors;
using System;

namespace Pellaren.EEW.Core.Colors {
	/// <summary>
	/// 单色烈度色彩映射。
	/// </summary>
	public class MonochromaticSeverityColorMapping : ISeverityColorMapping {
		private readonly float _brightness;

		/// <summary>
		/// 初始化 <see cref="MonochromaticSeverityColorMapping"/> 的新实例。
		/// </summary>
		/// <param name="brightness">亮度。大于零时为亮度乘数，小于零时为亮度加数。</param>
		public MonochromaticSeverityColorMapping(float brightness = 1) {
			_brightness = brightness;
		}
		/// <inheritdoc />
		public IColor From(float value) {
			if (float.IsNaN(value)) value = float.NegativeInfinity;
			value -= 1;
			var negative = value < 0;
			if (negative) value = -value;
			var brightness = 1 - MathF.Exp(-2 * value);
			if (negative) brightness = -brightness;
			brightness++;
			brightness /= 2;
			// Index 1 gives sqrt(.5) ≈ .707. Negative infinity, which NaN becomes, gives 0, and
			// positive infinity gives 1.
			brightness = MathF.Sqrt(brightness);
			brightness = _brightness > 0 ? brightness * _brightness : 1 + (1 - brightness) * _brightness;
			return new OkLchColor(brightness, 0, 0);
		}
	}
}
