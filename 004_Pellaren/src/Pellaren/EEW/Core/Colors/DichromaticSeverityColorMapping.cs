/*
 * Maps a severity index to an OKLCH color. Lightness and chroma depend on the distance from .75,
 * and the hue turns 180 degrees below that point.
 */
using Pellaren.Common;
using Pellaren.EEW.Colors;
using System;

namespace Pellaren.EEW.Core.Colors {
	/// <summary>
	/// 双色烈度色彩映射。
	/// </summary>
	/// <remarks>
	/// 本类生成的烈度色彩由两种色彩组成，分别在低烈度和高烈度时使用。
	/// </remarks>
	public class DichromaticSeverityColorMapping : ISeverityColorMapping {
		private readonly float _lightness;
		private readonly float _chroma;
		private readonly float _hue;
		private readonly float _brightness;

		/// <summary>
		/// 初始化 <see cref="DichromaticSeverityColorMapping"/> 的新实例。
		/// </summary>
		/// <param name="lightness">明度。</param>
		/// <param name="chroma">色度。</param>
		/// <param name="hue">高烈度时的色调。低烈度时使用相反的色调。</param>
		/// <param name="brightness">亮度。大于零时为亮度乘数，小于零时为亮度加数。</param>
		public DichromaticSeverityColorMapping(float lightness, float chroma, float hue, float brightness = 1) {
			_lightness = lightness;
			_chroma = chroma;
			_hue = hue;
			_brightness = brightness;
		}
		/// <inheritdoc />
		public IColor From(float value) {
			if (float.IsNaN(value)) value = float.NegativeInfinity;
			// Index .75 gives full lightness and zero chroma. NaN, made negative infinity above,
			// gives half lightness, full chroma and the low-side hue.
			value -= .75f;

			var lightness = MathF.Exp(-3.2f * value * value);
			if (value < 0)
				lightness = .5f * lightness + .5f;
			lightness *= _lightness;
			// Positive brightness scales the lightness. Otherwise the result is 1 + (1 − L) ·
			// brightness: -.5 with L = .8 gives .9.
			lightness = _brightness > 0 ? lightness * _brightness : 1 + (1 - lightness) * _brightness;

			return new OkLchColor(lightness, _chroma * (1 - MathF.Exp(-6 * value * value)), value < 0 ? _hue + 180 : _hue);
		}
	}
}
