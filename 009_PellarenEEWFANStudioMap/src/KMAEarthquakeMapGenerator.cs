/*
 * Maps a KMA earthquake report to a group with a single hypocenter marker and returns
 * Local.SouthKoreaCulture through the ref culture parameter.
 */
using System.Drawing;
using System.Globalization;
using Pellaren.EEW;
using Pellaren.EEW.FANStudio.Map;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.Map;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.FANStudio.Map {
	public sealed class KMAEarthquakeMapGenerator : IContextedGenerator<KMAEarthquake, IMapGeneratorContext, MapElement> {
		public MapElement Generate(KMAEarthquake e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = new GroupElement();
			culture = Local.SouthKoreaCulture;

			// The marker sits at the report's longitude (X) and latitude (Y).
			r.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			return r;
		}
	}
}
