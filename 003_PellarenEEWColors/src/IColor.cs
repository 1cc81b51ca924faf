using System.Drawing;

namespace Pellaren.EEW.Colors {
	/// <summary>
	/// Represents a color.
	/// </summary>
	public interface IColor {
		/// <summary>
		/// Converts the color to an sRGB <see cref="Color"/>.
		/// </summary>
		/// <returns>The converted <see cref="Color"/>.</returns>
		Color ToSrgb();

		/// <summary>
		/// The lightness of the color.
		/// </summary>
		public float Lightness {
			get {
				var color = ToSrgb();
				// Mean of the three channels over 765 (3 × 255). White gives 1, black gives 0, and
				// alpha is ignored.
				return (color.R + color.G + color.B) / 765f;
			}
		}
	}
}
