/*
 * Builds an ICL warning's map group: a wave circle from the reported point and origin time in UTC,
 * then a nested ongoing group with the hypocenter marker; the culture becomes Local.Culture.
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
	public class ICLEEWMapGenerator : IContextedGenerator<ICLEEW, IMapGeneratorContext, MapElement> {
		public MapElement Generate(ICLEEW e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = new GroupElement();
			culture = Local.Culture;
			// ReportTime comes straight from UpdateTime converted to UTC, and the reported depth
			// is used as given.
			r.Elements.Add(new WaveCircleElement(new PointF(e.Longitude, e.Latitude), TimeZoneInfo.ConvertTimeToUtc(e.ShockTime, Local.TimeZone), e.Depth) { ReportTime = TimeZoneInfo.ConvertTimeToUtc(e.UpdateTime, Local.TimeZone) });
			OngoingGroupElement o = new OngoingGroupElement();
			o.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			r.Elements.Add(o);
			return r;
		}
	}
}
