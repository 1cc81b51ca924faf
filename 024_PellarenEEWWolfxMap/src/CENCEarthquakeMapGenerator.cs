/*
 * Maps a CENC quick earthquake report to a GroupElement that holds at most one hypocentre marker,
 * with no wave circle, and sets the culture to Local.Culture.
 */
using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Map;
using Pellaren.EEW.Wolfx.Model;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.Wolfx.Map {
	/// <summary>
	/// 中国地震信息网地震速报地图生成器。
	/// </summary>
	public sealed class CENCEarthquakeMapGenerator : IContextedGenerator<CENCEarthquake, IMapGeneratorContext, MapElement> {
		public MapElement Generate(CENCEarthquake e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = [];

			culture = Local.Culture;
			// The coordinates arrive as strings and are parsed with the invariant culture, so
			// "30.5" reads the same under any user locale; if either parse fails, the group is
			// returned empty.
			if (
				float.TryParse(
					e.Latitude,
					NumberStyles.Float,
					CultureInfo.InvariantCulture,
					out var lat
				) &&
				float.TryParse(
					e.Longitude,
					NumberStyles.Float,
					CultureInfo.InvariantCulture,
					out var lon
				)
			) {
				r.Elements.Add(new HypocenterElement(new PointF(lon, lat)));
			}
			return r;
		}
	}
}
