using System;
using System.Drawing;
using System.Globalization;
using Pellaren.EEW;
using Pellaren.EEW.FANStudio.Map;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.Map;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.FANStudio.Map {
	/// <summary>
	/// Builds the map layer for a CWA early warning. It uses the Taiwan culture, not the default
	/// one.
	/// </summary>
	public sealed class CWAEEWMapGenerator : IContextedGenerator<CWAEEW, IMapGeneratorContext, MapElement> {
		public MapElement Generate(CWAEEW e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = new GroupElement();
			culture = Local.TaiwanCulture;
			// The origin time is read in Local.TimeZone. A DateTime whose Kind disagrees with that
			// zone makes this conversion throw.
			// The reported depth is passed through with no fallback, and no ReportTime is set.
			r.Elements.Add(new WaveCircleElement(new PointF(e.Longitude, e.Latitude), TimeZoneInfo.ConvertTimeToUtc(e.ShockTime, Local.TimeZone), e.Depth));
			OngoingGroupElement o = new OngoingGroupElement();
			o.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			r.Elements.Add(o);
			return r;
		}
	}
}
