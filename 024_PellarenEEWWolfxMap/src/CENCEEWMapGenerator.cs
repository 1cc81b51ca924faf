/*
 * Turns a CENC warning report into map elements inside one GroupElement: a wave circle built from
 * the epicentre, the origin and report times converted from Local.TimeZone to UTC, and the depth,
 * followed by the hypocentre marker wrapped in an OngoingGroupElement. The culture argument is
 * always overwritten with Local.Culture.
 */
using System;
using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Map;
using Pellaren.EEW.Wolfx.Model;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.Wolfx.Map {
	/// <summary>
	/// 中国地震信息网预警地图生成器。
	/// </summary>
	public sealed class CENCEEWMapGenerator : IContextedGenerator<CENCEEW, IMapGeneratorContext, MapElement> {
		public MapElement Generate(CENCEEW e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = [];

			culture = Local.Culture;
			var origin = TimeZoneInfo.ConvertTimeToUtc(e.OriginTime, Local.TimeZone);
			var rept = TimeZoneInfo.ConvertTimeToUtc(e.ReportTime, Local.TimeZone);
			// PointF takes longitude as X and latitude as Y, and a missing depth falls back to 10.
			r.Elements.Add(new WaveCircleElement(new PointF(e.Longitude, e.Latitude), origin, e.Depth ?? 10) {
				ReportTime = rept
			});

			var c = new OngoingGroupElement(1);
			c.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			r.Elements.Add(c);
			return r;
		}
	}
}
