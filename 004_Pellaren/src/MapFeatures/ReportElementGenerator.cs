/*
 * Builds the map element for a Report-tagged feature, picking its type from a geometry found
 * either on the feature itself or on the feature stored under its At key. A Point yields a point
 * element, a PathGeometry yields a path element, and anything else yields a tagged group element.
 * It returns null when context is null, or when no geometry exists and the feature has neither an
 * Includes nor a Subject key.
 */
using System.Globalization;
using Pellaren.EEW.Features;
using Pellaren.EEW.MapElement;
using static Pellaren.EEW.TagTypeKeys;

namespace MapFeatures
{
	public class ReportElementGenerator : MapFeatureDescriptor, global::Pellaren.EEW.IContextedGenerator<global::Pellaren.EEW.Features.Feature, ElementOptions, global::Pellaren.EEW.MapElement.MapFeatureElement>, global::Pellaren.EEW.IGenerator<global::Pellaren.EEW.Features.Feature, global::Pellaren.EEW.MapElement.MapFeatureElement>, global::Pellaren.EEW.IGenerator<global::Pellaren.EEW.MapElement.MapFeatureElement>, global::Pellaren.EEW.IContextedGenerator<ElementOptions, global::Pellaren.EEW.MapElement.MapFeatureElement>, global::Pellaren.EEW.ITagTypedGenerator
	{
		public Pellaren.EEW.TagTypeKey TagType {
			get { return global::Pellaren.EEW.TagTypeKeys.Report; }
		}
		public MapFeatureElement Generate(Feature feature, ElementOptions context, ref CultureInfo culture)
		{
			global::Pellaren.Common.Compat.ThrowHelper.ThrowIfNull(feature, nameof(feature));
			if (context == null)
				return null;
			Feature at = null;
			Geometry atgeo = null;
			Geometry geo = feature.Representation as Geometry;
			if (geo != null)
			{
				at = feature;
				atgeo = geo;
			}
			else if (feature.TryGetValue(At, out Feature atFeature))
			{
				var atFeatureGeo = atFeature.Representation as Geometry;
				if (atFeatureGeo != null)
				{
					at = atFeature;
					atgeo = atFeatureGeo;
				}
			}
			// A feature with no geometry but an Includes or Subject key still reaches the group
			// element, with at left null.
			if (atgeo == null && !feature.ContainsKey(Includes) && !feature.ContainsKey(Subject))
				return null;
			if (atgeo is Point point)
				return new PointFeatureElement(feature, at, point, context, culture);
			if (atgeo is PathGeometry pgeo)
			{
				return new PathFeatureElement(feature, at, pgeo, context, culture);
			}
			return new TaggedFeatureGroupElement(feature, at, context, culture);
		}
	}
}
