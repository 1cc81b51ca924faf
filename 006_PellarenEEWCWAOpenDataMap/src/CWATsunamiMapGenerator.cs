/*
 * Builds the map layer for a CWA tsunami report. It holds warning-area outlines coloured by
 * forecast wave height, observed tide-station height markers, and a hypocenter marker. The area
 * outlines are masked by the full outline from CWATsunamiAreaList, and that masked group is
 * wrapped in an ongoing group. Station markers and the hypocenter are added directly to the
 * top-level group. The caller's culture is replaced with Local.Culture.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.CWAOpenData.Model;
using Pellaren.EEW.Map;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.Report;
using System.Drawing;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData.Map {
	/// <summary>
	/// Binds the GeoJSON "name" property of a tsunami area feature to Name.
	/// </summary>
	internal sealed record CWATsunamiAreaProperties([property: JsonPropertyName("name")] string Name);

	public sealed class CWATsunamiMapGenerator : IContextedGenerator<Tsunami, IMapGeneratorContext, MapElement> {
		public MapElement Generate(Tsunami e, IMapGeneratorContext ctx, ref System.Globalization.CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			ctx ??= EmptyMapGeneratorContext.Instance;
			var group = new GroupElement();
			culture = Local.Culture;
			if (e.TsunamiWave is TsunamiWave tsunamiWave) {
				if (tsunamiWave.WarningAreas is WarningArea[] warningAreas) {
					// The polygons of the whole area outline form the mask; each matched warning
					// area's line is added inside it.
					var wvOutline = new MaskedGroupElement(
						CWATsunamiAreaList.Instance.Outline
						.Select(GeoJSONMapUtils.ToPolygon)
					);
					// Areas are added in the order of their wave-height key. Areas whose name has
					// no geometry in the area list are silently skipped.
					foreach (var area in warningAreas.OrderBy(a => CWAOpenDataUtils.KeyTsunamiForecastWaveHeight(a.WaveHeight))) {
						if (CWATsunamiAreaList.Instance.Areas.TryGetValue(area.AreaName, out var geometry)) {
							// Two wave-height categories share one colour. An unrecognised
							// category gets a transparent border and the default width of 20.
							wvOutline.Elements.Add(new MultiLineElement(
								GeoJSONMapUtils.ToMultiLine(geometry)
							) {
								BorderColor = area.WaveHeight switch {
									"大於6公尺" => Color.FromArgb(0, 0, 0),
									"3至6公尺" => Color.FromArgb(200, 0, 255),
									"1至3公尺" => Color.FromArgb(255, 40, 0),
									"小於1公尺" or
									"0.3至1公尺" => Color.FromArgb(250, 245, 0),
									"小於0.3公尺" => Color.FromArgb(80, 220, 150),
									_ => Color.Transparent,
								},
								StrokeWidth = area.WaveHeight switch {
									"大於6公尺" => 50,
									"3至6公尺" => 40,
									"小於0.3公尺" => 10,
									_ => 20,
								},
								MaxScale = 0.1f,
							});
						}
					}
					// The masked group is added even when no warning area matched a geometry.
					group.Elements.Add(new OngoingGroupElement(3f) { Elements = { wvOutline } });
				}
				if (tsunamiWave.TsuStations is TsuStation[] tsuStations) {
					// Stations are added from north to south.
					foreach (var station in tsuStations.OrderByDescending(station => station.StationLatitude)) {
						// Only a station at exactly (0, 0) is treated as unpositioned and skipped;
						// a station with one zero coordinate is still drawn.
						if (station.StationLatitude != 0 || station.StationLongitude != 0) {
							// A missing or unparsable wave height becomes -1, and that same value
							// is passed to SetColor.
							float height = CWAOpenDataUtils.ToWaveHeight(station.WaveHeight) ?? -1;
							group.Elements.Add(new TsunamiHeightElement(
								new PointF(station.StationLongitude, station.StationLatitude),
								height
							).SetColor(ctx, "TsunamiHeight", height));
						}
					}
				}
			}
			// The epicenter is added last, after all tsunami elements.
			if (e.EarthquakeInfo is EarthquakeInfo earthquakeInfo) {
				if (earthquakeInfo.Epicenter is Epicenter ep) {
					CWAOpenDataUtils.GetCoordinates(ep, out var locLat, out var locLon);
					group.Elements.Add(new HypocenterElement(new PointF(locLon, locLat)));
				}
			}
			return group;
		}
	}
}
