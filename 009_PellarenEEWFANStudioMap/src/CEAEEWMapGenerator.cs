/*
 * Builds a CEA warning's map group: a wave circle from the reported point and origin time, then a
 * nested ongoing group with the hypocenter marker; the culture comes back as Local.Culture.
 */
using System;
using System.Drawing;
using System.Globalization;
using Pellaren.EEW;
using Pellaren.EEW.FANStudio.Map;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.Map;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.FANStudio.Map {
	public class CEAEEWMapGenerator : IContextedGenerator<CEAEEW, IMapGeneratorContext, MapElement> {
		public MapElement Generate(CEAEEW e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = new GroupElement();
			culture = Local.Culture;
			// A missing depth becomes 10, and a missing UpdateTime leaves ReportTime null instead
			// of converting it to UTC.
			r.Elements.Add(new WaveCircleElement(new PointF(e.Longitude, e.Latitude), TimeZoneInfo.ConvertTimeToUtc(e.ShockTime, Local.TimeZone), e.Depth ?? 10) { ReportTime = e.UpdateTime == null ? null : TimeZoneInfo.ConvertTimeToUtc((DateTime)e.UpdateTime, Local.TimeZone) });
			OngoingGroupElement o = new OngoingGroupElement();
			o.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			r.Elements.Add(o);
			return r;
		}
	}
}
