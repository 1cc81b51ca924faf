using System.Drawing;

namespace Pellaren.EEW.Colors {
	/// <summary>
	/// An sRGB color represented by 8-bit ARGB values.
	/// </summary>
	public record struct SrgbColor(byte A, byte R, byte G, byte B) : IColor {
		/// <summary>
		/// Constructs a new <see cref="SrgbColor"/> with full opacity.
		/// </summary>
		/// <param name="R">The red component (0-255).</param>
		/// <param name="G">The green component (0-255).</param>
		/// <param name="B">The blue component (0-255).</param>
		public SrgbColor(byte R, byte G, byte B) : this(0xFF, R, G, B) {
		}
		/// <summary>
		/// Constructs a new <see cref="SrgbColor"/> from a <see cref="Color"/>.
		/// </summary>
		/// <param name="color">The <see cref="Color"/>.</param>
		/// <returns>The constructed <see cref="SrgbColor"/>.</returns>
		public static SrgbColor FromColor(Color color) =>
			new(color.A, color.R, color.G, color.B);
		/// <summary>
		/// Implicitly converts a <see cref="Color"/> to a <see cref="SrgbColor"/>.
		/// </summary>
		/// <param name="color">The <see cref="Color"/>.</param>
		/// <returns>The converted <see cref="SrgbColor"/>.</returns>
		public static implicit operator SrgbColor(Color color) =>
			FromColor(color);
		/// <inheritdoc />
		public readonly Color ToSrgb() => Color.FromArgb(A, R, G, B);
		/// <summary>
		/// Converts a <see cref="SrgbColor"/> to a <see cref="Color"/>.
		/// </summary>
		/// <returns>The converted <see cref="Color"/>.</returns>
		public readonly Color ToColor() => ToSrgb();
		/// <summary>
		/// Implicitly converts a <see cref="SrgbColor"/> to a <see cref="Color"/>.
		/// </summary>
		/// <param name="color">The <see cref="SrgbColor"/>.</param>
		/// <returns>The converted <see cref="Color"/>.</returns>
		public static implicit operator Color(SrgbColor color) =>
			color.ToSrgb();
	}
}
