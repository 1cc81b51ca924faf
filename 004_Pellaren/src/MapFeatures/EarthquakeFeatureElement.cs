/*
 * Turns an earthquake map feature into a drawable element and defines the renderers that draw it
 * with SkiaSharp. The generator rejects a null feature and wraps the rest in an
 * EarthquakeFeatureElement, which exposes its renderers, their scopes and a point-sized bound.
 * Each renderer owns SkiaSharp path and paint objects and frees them in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;

using Pellaren.EEW;
using Pellaren.EEW.Features;
using Pellaren.EEW.MapElement;

using Geometry;

using SkiaSharp;

namespace MapFeatures
{
    public class EarthquakeGenerator : MapFeatureDescriptor, IContextedGenerator<Feature, ElementOptions, MapFeatureElement>, ITagTypedGenerator
    {
        public TagTypeKey TagType => TagTypeKeys.Earthquake;
        public MapFeatureElement Generate(Feature? feature, ElementOptions context, ref CultureInfo culture)
        {
            // The parameter is nullable but null is refused here, so callers get
            // ArgumentNullException instead of an element with no data.
            if (feature is null) throw new ArgumentNullException(nameof(feature));
            return new EarthquakeFeatureElement(feature);
        }
    }
    internal partial class EarthquakeFeatureElement : MapFeatureElement, IDisposable
    {
        private readonly SKPoint? offset;
        private readonly IEnumerable<MapFeatureRenderer> renderers;
        private readonly IReadOnlyList<IMapFeatureRendererScope> rendererScopes;
        public override SKRect? Bounds
        {
            get
            {
                // Without an offset there is no bound; otherwise the bound is a zero-size
                // rectangle placed at the offset.
                if (offset is not SKPoint pt) return null;
                else return SKRect.Create(pt, SKSize.Empty);
            }
        }
        public override IEnumerable<MapFeatureRenderer> Renderers => renderers;
        public override IReadOnlyList<IMapFeatureRendererScope> RendererScopes => rendererScopes;
    }
    internal sealed partial class ShapeRenderer : MapFeatureRenderer, IDisposable
    {
        private SKPoint position;
        private bool isOther;
        private bool isSFrame;
        private readonly float scaleX;
        private readonly float scaleY;
        private readonly SKPath path;
        private readonly SKPaint fillPaint;
        private readonly SKPaint strokePaint;
        /// <summary>
        /// When isSFrame is set the shape draws on layer ZIndexPlus1, otherwise on layer 0.
        /// </summary>
        public override int Layer => isSFrame ? ZIndexPlus1 : 0;
        public override float Thickness => 127f;
        public void Dispose()
        {
            path.Dispose();
            fillPaint.Dispose();
            strokePaint.Dispose();
        }
    }
    internal sealed partial class CoordinateRenderer(MapFeatureElement i, Coordinates c, DateTimeOffset t0, double? d, double? m, DateTimeOffset? t1 = null) : MapFeatureRenderer(i), IDisposable
    {
        private Coordinates c = c;
        private DateTimeOffset t0 = t0;
        private double? d = d;
        private DateTimeOffset? t1 = t1;
        /// <summary>
        /// 24 points at 96 pixels per 72-point inch gives 32 pixels.
        /// </summary>
        private readonly float scale = 24f * 96f / 72f;
        private readonly SKPath path = new();
        private readonly SKPaint paint = new() { IsAntialias = true };
        /// <summary>
        /// string.GetHashCode may differ between process runs, so do not store this value or
        /// compare it across runs.
        /// </summary>
        public override int DisplayName => ("EarthquakeMapFeatureRenderer/" + nameof(CoordinateRenderer)).GetHashCode();
        public override float Size => 226f;
        public override bool IsVisible => true;
        public void Dispose()
        {
            path.Dispose();
            paint.Dispose();
        }
        private static SKPoint Project(Vector3 v)
        {
            // Atan2 returns -π..π, so lon spans -0.5..0.5 and becomes -4..4 once scaled. Asin
            // gives -π/2..π/2, so lat spans -0.25..0.25 and becomes -0.5..0.5. For example,
            // (0,1,0) maps to (0, 0.5). A Y outside -1..1 makes Asin return NaN.
            var lon = MathF.Atan2(v.Z, v.X) / (MathF.PI * 2);
            var lat = MathF.Asin(v.Y) / (MathF.PI * 2);
            return CoordinateExtensions.ToSkPoint(new Coordinates(lon * 8f, lat * 2f), 0);
        }
    }
}
