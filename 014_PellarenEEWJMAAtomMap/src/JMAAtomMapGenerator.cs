/*
 * Builds a map element tree from a JMA Atom report. Generate checks the body type and hands one
 * shared GroupElement to either the seismology or the volcanology builder, which append children
 * to it, and that group is returned. For seismology it adds tsunami forecast outlines, then
 * tsunami observation markers, then intensity or long-period intensity labels, then hypocenter
 * marks. For volcanology it adds ash-fall polygons, then crater points. Geometry is looked up in
 * singleton lists by area or station code, and items with unknown codes are skipped.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using static Pellaren.Common.Compat.ThrowHelper;
using Pellaren.EEW.Colors;
using Pellaren.EEW.JMA;
using Pellaren.EEW.JMA.Map;
using Pellaren.EEW.JMAAtom.Model;
using Pellaren.EEW.JMAAtom.Model.Seismology;
using Pellaren.EEW.JMAAtom.Model.Volcanology;
using Pellaren.EEW.Map;
using Pellaren.EEW.Models;

namespace Pellaren.EEW.JMAAtom.Map {
	/// <summary>
	/// JMA Atom フィードを地図で可視化する <see cref="IContextedGenerator{TSource, TContext, TResult}"/> 。
	/// </summary>
	public sealed class JMAAtomMapGenerator : IContextedGenerator<JMAReport, IMapGeneratorContext, MapElement> {
		/// <inheritdoc/>
		public MapElement Generate(JMAReport e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowIfNull(e, "e");
			// A null context becomes the empty context, so the builders can call it without null
			// checks.
			context ??= EmptyMapGeneratorContext.Instance;
			var g = new GroupElement();
			// The caller's culture is always overwritten through the ref parameter, whatever was
			// passed in.
			culture = Local.Culture;
			// A body of neither type yields an empty group.
			if (e.Body is Pellaren.EEW.JMAAtom.Model.Seismology.Body b) GenerateSeismologyView(e, context, g, b);
			else if (e.Body is Pellaren.EEW.JMAAtom.Model.Volcanology.Body v) GenerateVolcanologyView(g, context, v);
			return g;
		}
		static void GenerateSeismologyView(
			JMAReport r, IMapGeneratorContext c,
			GroupElement g, Pellaren.EEW.JMAAtom.Model.Seismology.Body b
		) {
			if (b.Tsunami is Tsunami t) {
				if (t.Forecast is TsunamiDetail tf) {
					GenerateTsunamiForecastView(g, tf);
				}
				if (t.Observation is TsunamiDetail to) {
					GenerateTsunamiObservationView(g, c, to);
				}
			}
			if (b.Intensity is Pellaren.EEW.JMAAtom.Model.Seismology.Intensity i) {
				if (i.Observation is IntensityDetail io) {
					// This InfoKind switches to the long-period view, which reads LgInt/MaxLgInt
					// and uses the "Intensity:JMALPGM" color key instead of seismic intensity.
					if (r.Head.InfoKind == "長周期地震動に関する観測情報") {
						GenerateLongIntensityView(g, c, io);
					}
					else {
						GenerateIntensityView(g, c, io);
					}
				}
			}
			foreach (var e in b.Earthquakes) {
				GenerateEarthquakeView(g, e);
			}
		}
		static void GenerateTsunamiForecastView(GroupElement parent, TsunamiDetail d) {
			var outline = new MaskedGroupElement(
				JMAAreaTsunamiList.Instance.Outline.Select(e => e.ToPolygon())
			);
			// Items are added in ascending rank, so 52/53 come last. For example, codes 62, 52, 71
			// are added as 71, 62, 52. Unknown codes rank -1 and come first with a transparent
			// border.
			foreach (var t in d.Items.OrderBy(i => {
				switch (i.Category.Kind.Code) {
					case "52": case "53": return 3;
					case "51": return 2;
					case "62": return 1;
					case "71": case "72": case "73": return 0;
					default: return -1;
				}
			})) {
				// Areas missing from the tsunami area list get no line.
				if (JMAAreaTsunamiList.Instance.Areas.TryGetValue(t.Area.Code, out var a)) {
					outline.Elements.Add(new MultiLineElement(a.ToMultiLine()) {
						BorderColor = t.Category.Kind.Code switch {
							"52" or "53" => Color.FromArgb(200, 0, 255),
							"51" => Color.FromArgb(255, 40, 0),
							"62" => Color.FromArgb(250, 245, 0),
							"71" or "72" or "73" => Color.FromArgb(0, 150, 220),
							_ => Color.Transparent,
						},
						StrokeWidth = t.Category.Kind.Code switch {
							"52" or "53" => 40,
							"71" or "72" or "73" => 10,
							_ => 20,
						},
						MaxScale = 0.1f,
					});
				}
			}
			// The filled outline group is added to the parent as the single child of this wrapper.
			var o = new OngoingGroupElement(3);
			o.Elements.Add(outline);
			parent.Elements.Add(o);
		}
		static void GenerateTsunamiObservationView(GroupElement parent, IMapGeneratorContext c, TsunamiDetail d) {
			// Stations are ordered north to south by listed latitude. Unknown stations sort as
			// latitude 0 but are skipped below anyway.
			foreach (var station in d.Items.SelectMany(area => area.Stations).OrderByDescending(station => JMAPointTsunamiList.Instance.Points.TryGetValue(station.Code, out var p) ? p.Latitude : 0)) {
				if (JMAPointTsunamiList.Instance.Points.TryGetValue(station.Code, out var point)) {
					if (station.MaxHeight is MaxHeight s) {
						// Condition phrases are separated by full-width spaces.
						string[]? conditions = s.Condition?.Split('　');
						// With no numeric height, "微弱" gives 0. Otherwise the height stays -1, and
						// that value is also passed to SetColor.
						float height = -1;
						if (s.TsunamiHeight != null) {
							height = s.TsunamiHeight.Value;
						}
						else if (conditions != null && conditions.Contains("微弱")) {
							height = 0f;
						}
						// The listed coordinates are divided by 60 to get the map position.
						parent.Elements.Add(new TsunamiHeightElement(new PointF(point.Longitude / 60, point.Latitude / 60), height) {
							IsRising = s.TsunamiHeight?.Condition == "上昇中",
							IsOutOfRange = s.TsunamiHeight?.Description?.EndsWith("以上", StringComparison.Ordinal) == true,
							IsMissing = conditions?.Contains("欠測") == true,
						}.SetColor(c, "TsunamiHeight", height));
					}
				}
			}
		}
		static void GenerateIntensityView(GroupElement parent, IMapGeneratorContext c, IntensityDetail d) {
			var areaGroup = new GroupElement();
			var labelGroup = new GroupElement();
			// Areas are sorted by numeric intensity rank, not by string, so "5強" (5.25) comes
			// after "5弱" (4.75).
			IntensityArea[] areas = d.Prefs
				.SelectMany(p => p.Areas)
				.OrderBy(a => ToSortableIntensity(a.MaxInt))
				.ToArray();
			var stations = areas
				.SelectMany(a => a.IntensityStations)
				.Concat(areas
					.SelectMany(a => a.Cities)
					.SelectMany(city => city.IntensityStations))
				.OrderBy(s => ToSortableIntensity(s.Intensity));
			// Any station in the report sets this, even one missing from the station list, so area
			// polygons are drawn only when the report has no stations at all.
			bool hasStations = false;
			foreach (var station in stations) {
				hasStations = true;
				if (JMASeisStationList.Instance.TryGet(station.Code, out var st)) {
					labelGroup.Elements.Add(new LabeledPointElement(new PointF(st.Longitude, st.Latitude), JMAMessageUtils.ToShortDisplayShindo(station.Intensity) ?? "?").SetColor(c, "Intensity:JMA", station.Intensity));
				}
			}
			if (!hasStations) {
				foreach (var area in areas) {
					if (JMAAreaForecastList.Instance.Areas.TryGetValue(area.Code, out var geometry)) {
						{
							// Only the alpha channel of the resolved color is applied to the area
							// fill.
							areaGroup.Elements.Add(new MultiPolygonElement(geometry.ToMultiPolygon()) {
								HasLabel = true,
							}.SetColor(c, "Intensity:JMA", area.MaxInt, ColorMask.Alpha));
						}
					}
					if (JMASeisStationList.Instance.Areas.TryGetValue(area.Code, out var p)) {
						labelGroup.Elements.Add(new LabeledPointElement(new PointF(p.Longitude, p.Latitude), JMAMessageUtils.ToShortDisplayShindo(area.MaxInt) ?? "?") {
							IsAreaLabel = true,
						}.SetColor(c, "Intensity:JMA", area.MaxInt));
					}
				}
			}
			parent.Elements.Add(areaGroup);
			parent.Elements.Add(labelGroup);
		}
		static void GenerateLongIntensityView(GroupElement parent, IMapGeneratorContext c, IntensityDetail d) {
			var areaGroup = new GroupElement();
			var labelGroup = new GroupElement();
			IntensityArea[] areas = d.Prefs
				.SelectMany(p => p.Areas)
				.OrderBy(a => a.MaxLgInt)
				.ToArray();
			var stations = areas
				.SelectMany(a => a.IntensityStations)
				.Concat(areas
					.SelectMany(a => a.Cities)
					.SelectMany(c => c.IntensityStations))
				.OrderBy(s => s.LgInt)
				.ThenBy(s => s.Sva!.Value);
			bool hasStations = false;
			foreach (var station in stations) {
				hasStations = true;
				if (JMASeisStationList.Instance.TryGet(station.Code, out var st)) {
					// Continuous coloring uses the numeric Sva value; otherwise the discrete LgInt
					// class picks the color.
					if (c.UseContinuousColor) {
						labelGroup.Elements.Add(new LabeledPointElement(new PointF(st.Longitude, st.Latitude), station.LgInt).SetColor(c, "Sva", station.Sva!.Value));
					}
					else {
						labelGroup.Elements.Add(new LabeledPointElement(new PointF(st.Longitude, st.Latitude), station.LgInt).SetColor(c, "Intensity:JMALPGM", station.LgInt));
					}
				}
			}
			if (!hasStations) {
				foreach (var area in areas) {
					if (JMAAreaForecastList.Instance.Areas.TryGetValue(area.Code, out var geometry)) {
						areaGroup.Elements.Add(new MultiPolygonElement(geometry.ToMultiPolygon()) {
							HasLabel = true,
						}.SetColor(c, "Intensity:JMALPGM", area.MaxLgInt, ColorMask.Alpha));
					}
					if (JMASeisStationList.Instance.Areas.TryGetValue(area.Code, out var p)) {
						labelGroup.Elements.Add(new LabeledPointElement(new PointF(p.Longitude, p.Latitude), area.MaxLgInt) {
							IsAreaLabel = true,
						}.SetColor(c, "Intensity:JMALPGM", area.MaxLgInt));
					}
				}
			}
			parent.Elements.Add(areaGroup);
			parent.Elements.Add(labelGroup);
		}
		static void GenerateEarthquakeView(GroupElement parent, Earthquake e) {
			if (e.Hypocenter is not Hypocenter h) return;
			foreach (var coord in h.Area.Coordinates) {
				// Degree-minute hypocenters get a larger mark (20) with a thinner stroke (3);
				// other coordinate types get 16 and 6.
				bool isDegMin = coord.Type == "震源位置（度分）";
				parent.Elements.Add(new HypocenterElement(new PointF((float)coord.Longitude, (float)coord.Latitude)) {
					Size = isDegMin ? 20 : 16,
					Width = isDegMin ? 3 : 6,
				});
			}
		}
		static void GenerateVolcanologyView(GroupElement parent, IMapGeneratorContext c, Pellaren.EEW.JMAAtom.Model.Volcanology.Body b) {
			if (b.AshInfos is AshInfos a) {
				int count = a.Items.Count;
				// Items go newest first by EndTime, and count falls before each use. With 3 items
				// the hue fractions are 2/3, 1/3 and 0, giving hues 270, 150 and 30 degrees.
				foreach (var ash in a.Items.OrderByDescending(info => info.EndTime)) {
					count--;
					float ashHue = ((float)count) / a.Items.Count;
					foreach (var item in ash.Items) {
						var kind = item.Kind;
						if (kind.Property is VolcanoProperty vp) {
							// Heavier ash lowers both color components. For "多量の降灰" the arguments
							// become 0.375 and 0.0625.
							float ashScale = kind.Name switch {
								"多量の降灰" => 0.5f,
								"やや多量の降灰" => 0.75f,
								_ => 1,
							};
							var color = ColorSpaceUtils.OkLchToSrgb(192, 0.75f * ashScale, 0.125f * ashScale, ashHue * 360 + 30);
							// Each polygon becomes a single-ring shape built from its coordinate
							// list.
							parent.Elements.Add(new MultiPolygonElement(vp.Polygons.Select(polygon => new[]{
								polygon.Coordinates.Select(coord => new PointF((float)coord.Longitude, (float)coord.Latitude))
							})) { 
								BorderColor = color,
								StrokeWidth = kind.Name == "小さな噴石の落下" ? 4 : 2,
							});
						}
					}
				}
			}
			foreach (var v in b.VolcanoInfo) {
				// Items are added in ascending warning rank, and unknown codes (-1) go first.
				foreach (var item in v.Items.OrderBy(item => ToSortableVolcanicWarning(item.Kind.Code))) {
					// Only areas identified by volcano name are drawn. The color comes from the
					// warning severity through the context's scheme.
					if (item.Areas.CodeType == "火山名") {
						Color color = c.ColorScheme.From(item.Kind.Code.GetVolcanicWarningSeverity()).ToSrgb();
						foreach (var area in item.Areas.Items) {
							var g = new GroupElement();
							// Each area gets its own group, holding up to two points: the area
							// coordinate (size 10) and the crater coordinate (size 5).
							if (area.Coordinate is Coordinate crater) {
								g.Elements.Add(new PointElement(new PointF((float)crater.Longitude, (float)crater.Latitude)) {
									Size = 10,
									FillColor = color,
								});
							}
							// The crater point is drawn only when its coordinate text is not
							// blank.
							if (area.CraterCoordinate is Coordinate crater2 && !string.IsNullOrWhiteSpace(crater2.Value)) {
								g.Elements.Add(new PointElement(new PointF((float)crater2.Longitude, (float)crater2.Latitude)) {
									Size = 5,
									FillColor = color,
								});
							}
							parent.Elements.Add(g);
						}
					}
				}
			}
		}
		/// <summary>
		/// Maps shindo strings, both numeric and "級" forms, to sortable numbers. Lower/upper halves
		/// sit at ±0.25 around the integer, and the "not yet received, 5弱 or more" label sits at
		/// 4.5, below 5弱. Unrecognized or null values give -1.
		/// </summary>
		static float ToSortableIntensity(string? a) => a switch {
			"1級" or "1" => 1,
			"2級" or "2" => 2,
			"3級" or "3" => 3,
			"4級" or "4" => 4,
			"5級" or "5弱" or "5-" or "5" => 4.75f,
			"5強" or "5+" => 5.25f,
			"6級" or "6弱" or "6-" or "6" => 5.75f,
			"6強" or "6+" => 6.25f,
			"7級" or "7" => 7,
			"震度５弱以上未入電" => 4.5f,
			_ => -1,
		};
		/// <summary>
		/// Groups warning codes into ranks 0–4, with pairs such as "11"/"21" sharing a rank. Other
		/// codes give -1.
		/// </summary>
		static int ToSortableVolcanicWarning(string? a) => a switch {
			"11" or "21" or "35" => 0,
			"12" or "22" => 1,
			"13" or "23" or "36" => 2,
			"14" or "24" => 3,
			"15" or "25" => 4,
			_ => -1,
		};
	}
}
