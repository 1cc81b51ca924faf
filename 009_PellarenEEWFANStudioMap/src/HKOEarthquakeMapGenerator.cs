/*
 * Creates the map group for an HKO earthquake report with a lone hypocenter marker, and returns
 * Local.HongKongCulture rather than Local.Culture through the ref parameter.
 */
using System.Drawing;
using System.Globalization;
using Pellaren.EEW;
using Pellaren.EEW.FANStudio.Map;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.Map;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.FANStudio.Map {
	public sealed class HKOEarthquakeMapGenerator : IContextedGenerator<HKOEarthquake, IMapGeneratorContext, MapElement> {
		public MapElement Generate(HKOEarthquake e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = new GroupElement();
			culture = Local.HongKongCulture;

			// No wave circle is produced for this report type.
			r.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			return r;
		}
	}
}
