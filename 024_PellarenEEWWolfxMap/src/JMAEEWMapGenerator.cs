/*
 * Draws a JMA warning in layers: forecast-area polygons and station intensity labels, both
 * coloured through the context's "Intensity:JMA" scheme, then a wave circle and a hypocentre
 * marker. Only the Normal and Final statuses produce elements, and any other status gives an empty
 * group. The area and label layers are added even when the epicentre coordinates are missing.
 */
using Pellaren.EEW.Report;
using System;
using System.Drawing;
using System.Linq;
using static Pellaren.EEW.JMA.Map.JMAAreaForecastList;
using static Pellaren.EEW.JMA.Map.JMASeisStationList;
using static Pellaren.EEW.JMA.JMAMessageUtils;
using static Pellaren.EEW.JMA.JMAMessages;
using Pellaren.EEW.Map;
using Pellaren.EEW.Wolfx.Model;
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.JMA.Map;

namespace Pellaren.EEW.Wolfx.Map {
	/// <summary>
	/// 日本气象厅预警地图生成器。
	/// </summary>
	public sealed class JMAEEWMapGenerator : IContextedGenerator<JMAEEW, IMapGeneratorContext, MapElement> {
		public MapElement Generate(JMAEEW e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			// A null context is replaced here, so SetColor always receives an instance.
			context ??= EmptyMapGeneratorContext.Instance;
			GroupElement r = [];

			culture = Local.JapanCulture;
			if (e.Status is JMAEEWStatus.Normal or JMAEEWStatus.Final) {
				using (var at = AreaEpicenter(culture)) {
					GroupElement ar = [], si = [];
					// Areas are visited in ascending string order of MaxIntensity, with null
					// first, and a missing intensity becomes "?" for both the colour lookup and
					// the label.
					foreach (var i in e.ForecastAreas.OrderBy((i) => i.MaxIntensity)) {
						var v = i.MaxIntensity ?? "?";
						// A code that is absent from one list is skipped only for that list's
						// layer.
						if (JMAAreaForecastList.Instance.Areas.TryGetValue(i.Code, out var area))
							ar.Elements.Add(new MultiPolygonElement(area.ToMultiPolygon()) {
								HasLabel = true
							}.SetColor(context, "Intensity:JMA", v, ColorMask.Area));
						if (JMASeisStationList.Instance.Areas.TryGetValue(i.Code, out var stn)) {
							si.Elements.Add(new LabeledPointElement(new PointF(stn.Longitude, stn.Latitude), v.ToShortDisplayShindo() ?? "") {
								IsAreaLabel = true
							}.SetColor(context, "Intensity:JMA", v, ColorMask.All));
						}
					}
					var origin = TimeZoneInfo.ConvertTimeToUtc(e.OriginTime, Local.JapanTimeZone);
					var rpt = TimeZoneInfo.ConvertTimeToUtc(e.DateTime, Local.JapanTimeZone);
					r.Elements.Add(ar);
					r.Elements.Add(si);
					if (e.Latitude is float lat && e.Longitude is float lon) {
						// The circle is left out only when accuracy is Unknown and magnitude is 1
						// or null. For example, Unknown accuracy with magnitude 4.5 still gets a
						// circle.
						if (e.HypocenterAccuracy is not JMAEEWHypocenterAccuracy.Unknown ||
							e.Magnitude is not (1 or null) // true unknown
						) r.Elements.Add(new WaveCircleElement(new PointF(lon, lat), origin, (float)(e.Depth ?? 10)) {
							ReportTime = rpt
						});

						var c = new OngoingGroupElement(1);
						// The hypocentre is added whenever both coordinates exist, and it is
						// flagged as low quality when accuracy is Unknown.
						c.Elements.Add(new HypocenterElement(new PointF(lon, lat)) {
							IsLowQuality = e.HypocenterAccuracy is JMAEEWHypocenterAccuracy.Unknown
						});
						r.Elements.Add(c);
					}
				}
			}
			return r;
		}
	}
}
