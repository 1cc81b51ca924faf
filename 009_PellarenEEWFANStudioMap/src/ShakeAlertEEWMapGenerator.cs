/*
 * Builds a ShakeAlert warning's map group: a wave circle from the reported point and origin time
 * in UTC, then a nested ongoing group with the hypocenter marker; the culture becomes
 * Local.UnitedStatesCulture.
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
	public class ShakeAlertEEWMapGenerator : IContextedGenerator<ShakeAlertEEW, IMapGeneratorContext, MapElement> {
		public MapElement Generate(ShakeAlertEEW e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = new GroupElement();
			culture = Local.UnitedStatesCulture;
			// Depth is fixed at 10, and no ReportTime is set.
			r.Elements.Add(new WaveCircleElement(new PointF(e.Longitude, e.Latitude), TimeZoneInfo.ConvertTimeToUtc(e.ShockTime, Local.TimeZone), 10));
			OngoingGroupElement o = new OngoingGroupElement();
			o.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			r.Elements.Add(o);
			return r;
		}
	}
}
