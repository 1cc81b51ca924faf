/*
 * Builds a map group from an intensity report: stations become points labeled with their rounded
 * intensity as a Roman numeral and colored on the "Intensity:CSIS" scale, followed by a hypocenter
 * marker.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.Map;
using Pellaren.EEW.NowQuakeCENCInt.Model;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Pellaren.EEW.NowQuakeCENCInt.Map {
	public class NowQuakeCENCIntDataMapGenerator : IContextedGenerator<WsData, IMapGeneratorContext, MapElement> {
		public MapElement Generate(WsData data, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(data, nameof(data));
			// A null context falls back to the empty instance, so SetColor always gets a context.
			context ??= EmptyMapGeneratorContext.Instance;
			GroupElement group = new();
			// The caller's culture is replaced unconditionally.
			culture = Local.Culture;
			if (data.Stations is IReadOnlyCollection<Station> stations && stations.Count > 0) {
				GroupElement intensityGroup = new();
				// Ascending order puts the strongest stations last in the list.
				foreach (Station station in stations.OrderBy(s => s.Intensity)) {
					intensityGroup.Elements.Add(
						new LabeledPointElement(
							new(station.Longitude, station.Latitude),
							RomanNumerals.ToRomanNumeralChar((int)Math.Round(station.Intensity), culture)
						).SetColor(context, "Intensity:CSIS", station.Intensity)
					);
				}
				group.Elements.Add(intensityGroup);
			}
			// The hypocenter is appended even when there are no stations.
			group.Elements.Add(new HypocenterElement(new(data.Longitude, data.Latitude)));
			return group;
		}
	}
}
