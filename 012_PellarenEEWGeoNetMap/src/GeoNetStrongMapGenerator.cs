/*
 * Builds a map group for a GeoNet strong-motion report. It holds a nested group of station points,
 * each labelled with its MMI as a Roman numeral and coloured through the context, followed by a
 * hypocenter marker taken from the report metadata.
 */
using System.Linq;
using System.Drawing;
using Pellaren.EEW.Map;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.GeoNet.Model;
using System.Globalization;
using Pellaren.EEW.Report;
using Point = Pellaren.EEW.Models.GeoJSON.Point;

namespace Pellaren.EEW.GeoNet.Map {
	public class GeoNetStrongMapGenerator : IContextedGenerator<GeoNetStrong, IMapGeneratorContext, MapElement> {
		/// <inheritdoc/>
		public MapElement Generate(GeoNetStrong e, IMapGeneratorContext? context, ref CultureInfo? culture) {
			Pellaren.Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			// A null context falls back to the empty instance, so SetColor always receives one.
			context ??= EmptyMapGeneratorContext.Instance;

			var group = new GroupElement();

			culture = CultureInfo.InvariantCulture;
			var intensityGroup = new GroupElement();
			// Ascending MMI order puts stronger stations later in the group. Features without
			// Point geometry are skipped.
			foreach (var feature in e.Features.OrderBy(o => o.Properties.MMI)) {
				var pt = feature.Geometry as Point;
				if (pt != null) {
					var station = feature.Properties;
					intensityGroup.Elements.Add(new LabeledPointElement(new PointF((float)pt.Coordinates.Longitude, (float)pt.Coordinates.Latitude), RomanNumerals.ToRomanNumeralChar(station.MMI, culture))
						.SetColor(context, "Intensity:MMI", station.MMI));
				}
			}
			group.Elements.Add(intensityGroup);

			group.Elements.Add(new HypocenterElement(new PointF(e.Metadata.Longitude, e.Metadata.Latitude)));

			return group;
		}
	}
}
