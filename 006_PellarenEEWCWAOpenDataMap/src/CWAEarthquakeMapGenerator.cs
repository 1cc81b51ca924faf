/*
 * Builds the map layer for a CWA earthquake report: a group of observed-station points followed by
 * a hypocenter marker. Stations from areas whose InfoStatus is "observe" are flattened and sorted,
 * and each becomes a point labeled with its short intensity text. A point's colour comes from its
 * PGA and PGV scale values when continuous colouring is on, and from its seismic intensity
 * otherwise. The caller's culture is replaced with Local.Culture.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.CWA;
using Pellaren.EEW.CWAOpenData.Model;
using Pellaren.EEW.Map;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.Report;
using System.Drawing;

namespace Pellaren.EEW.CWAOpenData.Map {
	public sealed class CWAEarthquakeMapGenerator : IContextedGenerator<Earthquake, IMapGeneratorContext, MapElement> {
		public MapElement Generate(Earthquake e, IMapGeneratorContext ctx, ref System.Globalization.CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			// A null context falls back to the shared empty context, so the later
			// UseContinuousColor and SetColor calls always get a context.
			ctx ??= EmptyMapGeneratorContext.Instance;
			var group = new GroupElement();
			culture = Local.Culture;
			if (e.Intensity is Intensity intensity) {
				if (intensity.ShakingAreas is ShakingArea[] shakingAreas) {
					var shGroup = new GroupElement();
					foreach (var station in shakingAreas
						.Where(area => area.InfoStatus == "observe")
						.SelectMany(area => area.EqStations)
						.OrderBy(station => station.SeismicIntensity.KeyIntensity())
						.ThenBy(station => {
							// Ties on the intensity key are broken by the PGA scale value (0 when
							// PGA is missing). From 80 upward, the PGV value plus 80 is used
							// instead. For example, PGA 85 with PGV 12 sorts as 92.
							var v = station.PGA?.IntScaleValue ?? 0;
							if (v >= 80f) v = (station.PGV?.IntScaleValue ?? 0) + 80;
							return v;
						})
					) {
						// Both PGA and PGV must be present. If either is missing, the station
						// falls back to discrete intensity colouring even when continuous colour
						// is requested.
						if (ctx.UseContinuousColor && station.PGA is { } pga && station.PGV is { } pgv) {
							shGroup.Elements.Add(new LabeledPointElement(
								new PointF(station.StationLongitude, station.StationLatitude),
								station.SeismicIntensity.ToShortDisplayIntensity() ?? ""
							).SetColor(ctx, new System.ValueTuple<ReportViewModelPropertyType, IConvertible>[] {
								("PGA:CWASIS", pga.IntScaleValue),
								("PGV:CWASIS", pgv.IntScaleValue),
							}));
						}
						else {
							shGroup.Elements.Add(new LabeledPointElement(
								new PointF(station.StationLongitude, station.StationLatitude),
								station.SeismicIntensity.ToShortDisplayIntensity() ?? ""
							).SetColor(ctx, "Intensity:CWASIS", station.SeismicIntensity));
						}
					}
					// The station group is added even when no station passes the filter.
					group.Elements.Add(shGroup);
				}
			}
			if (e.EarthquakeInfo is EarthquakeInfo earthquakeInfo) {
				if (earthquakeInfo.Epicenter is Epicenter ep) {
					// GetCoordinates yields latitude then longitude, while PointF takes longitude
					// as X and latitude as Y.
					CWAOpenDataUtils.GetCoordinates(ep, out var locLat, out var locLon);
					group.Elements.Add(new HypocenterElement(new PointF(locLon, locLat)));
				}
			}
			return group;
		}
	}
}
