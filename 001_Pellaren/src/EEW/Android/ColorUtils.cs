/*
 * Converts a System.Drawing color to an Android color, keeping all four channels.
 */
using Color = Android.Graphics.Color;

namespace Pellaren.EEW.Android {
	internal static class ColorUtils {
		public static Color ToAndroidColor(this System.Drawing.Color color) {
			return Color.Argb(color.A, color.R, color.G, color.B);
		}
	}
}
