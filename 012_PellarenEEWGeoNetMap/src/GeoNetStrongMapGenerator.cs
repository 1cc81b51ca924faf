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
		public MapElement Generate(GeoNetStrong e, IMapGeneratorContext? f, ref CultureInfo? g) {
			Pellaren.Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			f ??= EmptyMapGeneratorContext.Instance;

			var group = new GroupElement();

			g = CultureInfo.InvariantCulture;
			var group_intensity = new GroupElement();
			// Ascending MMI order means stronger stations are added later and drawn over weaker
			// ones.
			foreach (var f_station in e.Features.OrderBy(o => o.Properties.MMI)) {
				var pt = f_station.Geometry as Point;
				// Stations without Point geometry are skipped silently.
				if (pt != null) {
					var md = f_station.Properties;
					// The label uses the invariant culture set above.
					group_intensity.Elements.Add(new LabeledPointElement(new PointF((float)pt.Coordinates.Longitude, (float)pt.Coordinates.Latitude), RomanNumerals.ToRomanNumeralChar(md.MMI, g))
						.SetColor(f, "Intensity:MMI", md.MMI));
				}
			}
			group.Elements.Add(group_intensity);

			// The epicentre is added after the station group so it draws on top of them.
			group.Elements.Add(new HypocenterElement(new PointF(e.Metadata.Longitude, e.Metadata.Latitude)));

			return group;
		}
	}
}
