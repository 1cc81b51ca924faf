/*
 * Builds the map for a Taiwan CWA warning: a wave circle from the epicentre, the depth and the
 * Taiwan-time origin and report times converted to UTC, then the hypocentre inside an
 * OngoingGroupElement.
 */
using System;
using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Map;
using Pellaren.EEW.Wolfx.Model;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.Wolfx.Map {
	/// <summary>
	/// 台湾交通部中央气象署预警地图生成器。
	/// </summary>
	public sealed class CWAEEWMapGenerator : IContextedGenerator<CWAEEW, IMapGeneratorContext, MapElement> {
		public MapElement Generate(CWAEEW e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = [];

			culture = Local.TaiwanCulture;
			// The culture is set before this check, so a cancelled report still returns Taiwan
			// culture but yields an empty group.
			if (e.IsCancellation) return r;
			var origin = TimeZoneInfo.ConvertTimeToUtc(e.OriginTime, Local.TaiwanTimeZone);
			var rept = TimeZoneInfo.ConvertTimeToUtc(e.ReportTime, Local.TaiwanTimeZone);
			// Depth is passed as given, with no fallback value.
			r.Elements.Add(new WaveCircleElement(new PointF(e.Longitude, e.Latitude), origin, e.Depth) {
				ReportTime = rept
			});

			var c = new OngoingGroupElement(1);
			c.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			r.Elements.Add(c);
			return r;
		}
	}
}
