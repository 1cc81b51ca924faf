/*
 * Turns a GeoNet quake or quake-history feature into a map group holding one hypocenter marker at
 * the feature's point geometry. Both public generators null-check the feature and pass its
 * geometry to the shared static Generate, which ignores the map context.
 */
using System.Drawing;
using Pellaren.EEW.Map;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.GeoNet.Model;
using System.Globalization;
using Pellaren.EEW.Report;
using Point = Pellaren.EEW.Models.GeoJSON.Point;

namespace Pellaren.EEW.GeoNet.Map {
	public class GeoNetQuakeMapGenerator : IContextedGenerator<Feature<GeoNetQuake>, IMapGeneratorContext, MapElement> {
		/// <inheritdoc/>
		public MapElement Generate(Feature<GeoNetQuake> e, IMapGeneratorContext? context, ref CultureInfo? culture) {
			Pellaren.Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			return Generate(e.Geometry as Point, ref culture);
		}

		internal static MapElement Generate(Point? point, ref CultureInfo? culture) {
			// The caller's culture is replaced through the ref with the invariant culture,
			// whatever was passed in.
			culture = CultureInfo.InvariantCulture;
			var group = new GroupElement();
			// A geometry that is not a Point becomes null from the as cast, so the result is an
			// empty group rather than an exception.
			if (point != null) {
				group.Elements.Add(new HypocenterElement(new PointF((float)point.Coordinates.Longitude, (float)point.Coordinates.Latitude)));
			}
			return group;
		}
	}

	public class GeoNetQuakeHistoryMapGenerator : IContextedGenerator<Feature<GeoNetQuakeHistory>, IMapGeneratorContext, MapElement> {
		/// <inheritdoc/>
		public MapElement Generate(Feature<GeoNetQuakeHistory> e, IMapGeneratorContext? context, ref CultureInfo? culture) {
			Pellaren.Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			return GeoNetQuakeMapGenerator.Generate(e.Geometry as Point, ref culture);
		}
	}
}
