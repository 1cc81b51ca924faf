/*
 * Holds a double-precision 2D point and converts it to SkiaSharp's float SKPoint, narrowing each
 * coordinate.
 */
using System;

using SkiaSharp;

namespace Geometry
{
    public record struct GeoPoint(double X, double Y) : IEquatable<GeoPoint>
    {
        public readonly SKPoint ToSKPoint() => new((float)X, (float)Y);
        public static implicit operator SKPoint(GeoPoint pt) => pt.ToSKPoint();
    }
}
