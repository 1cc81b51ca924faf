/*
 * Converts System.Drawing colors to SkiaSharp colors, copying red, green, blue and alpha channels
 * unchanged.
 */
using SkiaSharp;
using System.Drawing;

#nullable enable

namespace Pellaren.EEW.Support;

internal static class ColorExtensions
{
    public static SKColor ToSkColor(this Color color)
    {
        return new(color.R, color.G, color.B, color.A);
    }
}
