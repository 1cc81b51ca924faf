/*
 * Renders a Fujian warning as a wave circle plus an ongoing hypocentre marker in one GroupElement.
 * Its times are converted from Local.TimeZone to UTC, and the culture is set to Local.Culture.
 */
using System;
using System.Drawing;
using System.Globalization;
using Pellaren.EEW.Map;
using Pellaren.EEW.Wolfx.Model;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.Wolfx.Map {
	/// <summary>
	/// 福建省地震局预警地图生成器。
	/// </summary>
	public sealed class FujianEEWMapGenerator : IContextedGenerator<FujianEEW, IMapGeneratorContext, MapElement> {
		public MapElement Generate(FujianEEW e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement r = [];

			culture = Local.Culture;
			var origin = TimeZoneInfo.ConvertTimeToUtc(e.OriginTime, Local.TimeZone);
			var rept = TimeZoneInfo.ConvertTimeToUtc(e.ReportTime, Local.TimeZone);
			// Depth is always 10 here, and no depth is read from the report.
			r.Elements.Add(new WaveCircleElement(new PointF(e.Longitude, e.Latitude), origin, 10) {
				ReportTime = rept
			});

			var c = new OngoingGroupElement(1);
			c.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)));
			r.Elements.Add(c);
			return r;
		}
	}
}
