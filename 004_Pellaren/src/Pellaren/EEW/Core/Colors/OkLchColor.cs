using System;
using System.Drawing;

namespace Pellaren.EEW.Core.Colors {
	/// <summary>
	/// 表示一个 OKLCH 空间的色彩。
	/// </summary>
	public readonly record struct OkLchColor : Pellaren.EEW.Colors.IColor, IEquatable<OkLchColor> {
		/// <summary>
		/// 初始化 <see cref="OkLchColor"/> 的新实例。
		/// </summary>
		/// <param name="a">不透明度。范围为 [0, 255]。</param>
		/// <param name="l">明度。</param>
		/// <param name="c">色度。</param>
		/// <param name="h">色调。</param>
		public OkLchColor(int a, float l, float c, float h) {
			// Values are stored as given, with no range enforced here on A, L, C or H.
			A = a;
			// Lightness returns L², so callers comparing Lightness see 0.36 for L = 0.6.
			L = l;
			C = c;
			// Hue is passed unchanged to the sRGB conversion. DichromaticSeverityColorMapping
			// supplies hue + 180 without wrapping.
			H = h;
		}
		/// <summary>
		/// 获取色彩的不透明度。范围为 [0, 255]。
		/// </summary>
		public int A { get; }
		/// <summary>
		/// 获取色彩的明度。
		/// </summary>
		public float L { get; }
		/// <summary>
		/// 获取色彩的色度。
		/// </summary>
		public float C { get; }
		/// <summary>
		/// 获取色彩的色调。
		/// </summary>
		public float H { get; }

		/// <summary>
		/// 初始化 <see cref="OkLchColor"/> 的新实例。
		/// </summary>
		/// <param name="l">明度。</param>
		/// <param name="c">色度。</param>
		/// <param name="h">色调。</param>
		public OkLchColor(float l, float c, float h) : this(255, l, c, h) { }
		#region Implementation of IColor
		/// <inheritdoc />
		public float Lightness => L * L;
		#endregion
		/// <summary>
		/// 将色彩从 OKLCH 色彩空间转换为 sRGB 色彩空间。
		/// </summary>
		public Color ToSrgb() => Pellaren.EEW.Colors.ColorSpaceUtils.OkLchToSrgb(A, L, C, H);
	}
}
