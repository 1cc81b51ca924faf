/*
 * Builds a map element tree from a tsunami event: the bulletin's area segments become colored
 * lines or points inside a masked group, observed site amplitudes become height markers, and the
 * bulletin's seismic position becomes a hypocenter marker. Generate chooses a threat zone geometry
 * dictionary from the bulletin's WMOID prefix. It then calls the three builders in a fixed order,
 * and each appends to the same GroupElement, so the warnings group comes first in its element list
 * and the hypocenter comes last.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Pellaren.Common.Compat;
using Pellaren.EEW;
using Pellaren.EEW.Map;
using Pellaren.EEW.NOAA.Model;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.NOAA.Map
{
	/// <summary>
	/// NOAA 地图生成器.
	/// </summary>
	public class NOAAMapGenerator : IContextedGenerator<tsunamiEvent, IMapGeneratorContext, MapElement>
	{
		/// <inheritdoc/>
		public MapElement Generate(tsunamiEvent e, IMapGeneratorContext context, ref CultureInfo culture)
		{
			ThrowHelper.ThrowIfNull(e, "e");

			// A null context is replaced by the empty context, so GenerateFromSites can call
			// SetColor with it unchecked.
			if (context is null) context = EmptyMapGeneratorContext.Instance;
			GroupElement result = new();
			// The caller's culture is overwritten with Local.Culture whatever was passed in.
			culture = Local.Culture;
			TWCBulletin bulletin = e.TWCBulletin;
			// Only the first four characters are matched; any other prefix yields null, so
			// segments without NWS zones then draw nothing.
			GenerateFromBulletinAreas(result, bulletin.bulletinAreas, bulletin.WMOID.Value switch {
				['W', 'E', 'H', 'W', ..] or
				['W', 'E', 'Z', 'S', ..] or
				['W', 'E', 'G', 'M', ..] or
				['W', 'E', 'P', 'A', ..] => PTWCTsunamiThreatZoneList.Instance.PAAreas,
				['W', 'E', 'C', 'A', ..] => PTWCTsunamiThreatZoneList.Instance.CAAreas,
				_ => null
			});
			GenerateFromSites(result, context, e.tsunamiInformation);
			GenerateFromSeismicInformation(result, bulletin.preliminarySeismicInformation);

			return result;
		}

		private static void GenerateFromBulletinAreas(GroupElement parent, segment[] bulletinAreas, IReadOnlyDictionary<string, IReadOnlyCollection<Models.GeoJSON.Geometry>>? ptwcAreas)
		{
			// One mask serves all segments: the NWS outline if any segment has non-blank
			// NWSPublicZones, otherwise the threat zone outline.
			MaskedGroupElement maskedElem = new(GeoJSONMapUtils.ToMultiPolygon((bulletinAreas.Any(seg => !string.IsNullOrWhiteSpace(seg.NWSPublicZones)) ? NWSForecastZoneList.Instance.Outline : PTWCTsunamiThreatZoneList.Instance.Outline)));
			// Elements are added in ascending order of the severity value Utils returns for each
			// category.
			foreach (var seg in bulletinAreas.OrderBy(s => Utils.GetTsunamiWarningSeverity(s.segmentCategory)))
			{
				switch (seg.segmentCategory)
				{
					// Cancellation and Information segments add nothing to the map.
					case "Cancellation":
					case "Information":
						continue;
				}
				// A segment with NWS zones uses only those and ignores its threat zones; zone
				// codes missing from Areas are dropped silently.
				if (!string.IsNullOrWhiteSpace(seg.NWSPublicZones))
				{
					foreach (var nwszone in Utils.ExtractNWSZones(seg.NWSPublicZones))
					{
						if (NWSForecastZoneList.Instance.Areas.TryGetValue(nwszone, out var area))
						{
							AddAreaGeometry(maskedElem, seg, area);
						}
					}
				}
				else if (ptwcAreas is not null)
				{
					foreach (var zone in seg.zone)
					{
						// Locations whose normalized name is null are skipped.
						var zoneName = Utils.NormalizeTsunamiThreatZoneName(zone.zoneLocation);
						if (zoneName is null) continue;
						// Polygon geometry is drawn as outlines; a name with no polygon falls back
						// to the point list, and a name in neither is ignored.
						if (ptwcAreas.TryGetValue(zoneName, out var geometry))
						{
							foreach (var geom in geometry)
							{
								AddAreaGeometry(maskedElem, seg, GeoJSONMapUtils.ToMultiLine(geom));
							}
						}
						else if (PTWCTsunamiThreatZoneList.Instance.Points.TryGetValue(zoneName, out var point))
						{
							foreach (var pt in point)
							{
								// The point size is half the stroke width, for example 20 / 2 = 10
								// for a Warning segment.
								maskedElem.Elements.Add(new PointElement(pt)
								{
									FillColor = GetTsunamiForecastColor(seg),
									Size = GetTsunamiForecastStrokeWidth(seg) / 2,
									MaxScale = 0.2f
								});
							}
						}
					}
				}
			}
			var warnings = new OngoingGroupElement(3)
			{
				Elements = { maskedElem }
			};
			parent.Elements.Add(warnings);
		}

		private static void AddAreaGeometry(MaskedGroupElement parent, segment seg, IEnumerable<IEnumerable<PointF>> geometry)
		{
			parent.Elements.Add(
				new MultiLineElement(geometry)
				{
					BorderColor = GetTsunamiForecastColor(seg),
					StrokeWidth = GetTsunamiForecastStrokeWidth(seg),
					MaxScale = 0.2f
				}
			);
		}

		private static Color GetTsunamiForecastColor(segment seg)
		{
			// Unmatched categories, including "Potential Threat", fall back to gray.
			return seg.segmentCategory switch
			{
				">3.0 meters"                        => Color.FromArgb(200,   0, 255),
				"1-3 meters" or "Warning"            => Color.FromArgb(255,  40,   0),
				"Advisory"                           => Color.FromArgb(255, 150,   0),
				"0.3-1 meters" or "Watch"            => Color.FromArgb(250, 245,   0),
				"0-0.3 meters"                       => Color.FromArgb(  0, 150, 220),
				_ => Color.Gray,
			};
		}

		private static float GetTsunamiForecastStrokeWidth(segment seg)
		{
			// For example, ">3.0 meters" gives 40, "Watch" gives 20 and "0-0.3 meters" gives 10.
			return seg.segmentCategory switch
			{
				">3.0 meters"                        => 40,
				"0-0.3 meters" or "Potential Threat" => 10,
				_                                    => 20,
			};
		}

		private static void GenerateFromSeismicInformation(GroupElement parent, preliminarySeismicInformation info)
		{
			// The point is built as (longitude, latitude), that is x then y.
			parent.Elements.Add(new HypocenterElement(new((float)info.@long, (float)info.lat)));
		}

		private static void GenerateFromSites(GroupElement parent, IMapGeneratorContext modelContext, site[] sites)
		{
			// Sites lacking an amplitude or a location are skipped; the rest are added north to
			// south.
			foreach (var site in sites.Where(s => s.observedPosAmplitude != null && s.location != null).OrderByDescending(s => s.location!.lat))
			{
				// Feet are converted to meters, so 10 feet becomes 3.048; any other unit is taken
				// as meters.
				float height = (site.observedPosAmplitude!.unit == "feet" ? 0.3048f : 1) * (float)site.observedPosAmplitude.Value;
				parent.Elements.Add(
					new TsunamiHeightElement(new((float)site.location!.@long, (float)site.location.lat), height)
						.SetColor(modelContext, ReportViewModelPropertyType.TsunamiHeight, height)
				);
			}
		}
	}
}
