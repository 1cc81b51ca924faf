using Pellaren.EEW.Report;
using System;
using Pellaren.EEW.Colors;

namespace Pellaren.EEW.Core.Colors {
	/// <summary>
	/// 默认的文本色彩方案。以烈度指数的色彩明度判断文本的色彩。
	/// </summary>
	public class DefaultTextColorScheme : ISubColorScheme {
		private readonly IColor _lightText;
		private readonly IColor _darkText;
		private readonly float _threshold;

		/// <summary>
		/// 初始化 <see cref="DefaultTextColorScheme"/> 的新实例。
		/// </summary>
		/// <param name="lightText">色彩明度不足时的返回值。</param>
		/// <param name="darkText">色彩明度足够时的返回值。</param>
		/// <param name="threshold">文本的明度阈值。</param>
		public DefaultTextColorScheme(IColor lightText, IColor darkText, float threshold = .5f) {
			_lightText = lightText;
			_darkText = darkText;
			_threshold = threshold;
		}

		/// <summary>
		/// 初始化 <see cref="DefaultTextColorScheme"/> 的新实例。
		/// </summary>
		/// <param name="lightText">色彩明度不足时的返回值。</param>
		/// <param name="darkText">色彩明度足够时的返回值。</param>
		/// <param name="threshold">文本的明度阈值。</param>
		public DefaultTextColorScheme(System.Drawing.Color lightText, System.Drawing.Color darkText, float threshold = .5f) :
			this((IColor)SrgbColor.FromColor(lightText), (IColor)SrgbColor.FromColor(darkText), threshold) { }

		/// <inheritdoc />
		public IColor From(ReportViewModelPropertyType key, IConvertible value, IColor vertex) {
			// A null vertex counts as lightness 0.5, which at the default threshold of 0.5 selects
			// dark text. For an OkLchColor vertex, Lightness is L², so the default threshold falls
			// at L ≈ 0.707.
			return (vertex?.Lightness ?? .5f) < _threshold ? _lightText : _darkText;
		}
	}
}
