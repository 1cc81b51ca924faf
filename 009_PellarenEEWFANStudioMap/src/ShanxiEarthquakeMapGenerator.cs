/*
 * Turns a Shanxi earthquake report into a map group with one hypocenter marker, and sets the
 * caller's culture to Local.Culture via the ref parameter.
 */
using System.Drawing;
using System.Globalization;
using Pellaren.EEW;
using Pellaren.EEW.FANStudio.Map;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.Map;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.FANStudio.Map {
	public sealed class ShanxiEarthquakeMapGenerator : IContextedGenerator<ShanxiEarthquake, IMapGeneratorContext, MapElement> {
		public MapElement Generate(ShanxiEarthquake e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = new GroupElement();
			culture = Local.Culture;

			// PointF takes longitude as X and latitude as Y.
			r.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			return r;
		}
	}
}
