/*
 * Turns a point geometry into a map element and renderer. The constructor converts the geometry's
 * coordinates to one stored SKPoint. The bounds include that point and the base bounds. When
 * renderers are added, the base renderers go in first and then one PointFeatureRenderer that
 * shares the same point.
 */
using Pellaren.EEW.Features;
using Pellaren.EEW.MapElement;
using Geometry;
using SkiaSharp;
using System.Globalization;
using Operations = ArithmeticHelpers.Operations;

namespace MapFeatures {
	class PointFeatureElement : TaggedFeatureGroupElement {
		readonly SKPoint point;
		public override SKRect? Bounds {
			get {
				// A zero-size rectangle at the point lets a union include the point as a single
				// location.
				var ps = SKRect.Create(point, SKSize.Empty);
				var aabb = base.AABB;
				// With no base AABB, the bounds are just the point's degenerate rectangle.
				return aabb.HasValue ? MapHelpers.UnionAABBs(aabb.Value, ps) : ps;
			}
		}
		
		public PointFeatureElement(Feature feature, Feature properties, Point geometry, ElementOptions layer, CultureInfo cultureInfo) : base(feature, properties, layer, cultureInfo) {
			// Converted once here and reused by Bounds and the renderer.
			point = CoordinateExtensions.ToSkPoint(geometry.Coordinates, Operations.Combine(325545896, ConstantHolder.Int808));
		}
		protected override void AddFeatureRenderers(ElementFactory element) {
			// Base renderers are added before this one, so the point renderer comes after them in
			// the collection.
			base.AddFeatureRenderers(element);
			RendererCollection.Add(new PointFeatureRenderer(this, point, element, Culture, 325545896 + ConstantHolder.Int808 != 0));
		}
	}
	sealed class PointFeatureRenderer : FeatureRendererBase {
		private readonly SKPoint point;
		private readonly bool multipoint;

		public PointFeatureRenderer(MapFeatureElement owner, SKPoint point, ElementFactory element, CultureInfo cultureInfo, bool multipoint) : base(owner, element, cultureInfo) {
			this.point = point;
			this.multipoint = multipoint;
		}

		/// <summary>
		/// A base order of zero maps to a fixed value. Any other base order is shifted by a
		/// constant offset.
		/// </summary>
		public override int Order => base.Order == 0 ? ConstantHolder.Int872 : Operations.Add(base.Order, ConstantHolder.Int824 * -990390008);
	}
}
