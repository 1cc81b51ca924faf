/*
 * Builds a spoken earthquake report from a WsData event and returns it as a TTSEntry. The report
 * has a title line, then a headline with time, place, magnitude and event type, and an optional
 * depth. After that come lines naming the areas with the strongest station readings, and finally a
 * maximum-intensity line. Station readings flow through ExtractStationAreas, which names each area
 * via GetAreaName, TryGetAreaName and FindAreaName against the localized Provinces and Prefectures
 * string sets; GenerateFromStations then groups and speaks them. The culture is passed by ref into
 * the resource and location calls, so any value they leave is the one used for later formatting.
 */
using Pellaren.EEW.NowQuakeCENCInt.Model;
using Pellaren.EEW.TTS;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Pellaren.EEW.NowQuakeCENCInt.TTS {
	public class NowQuakeCENCIntDataTTSMessageGenerator : IContextedGenerator<WsData, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(WsData e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var stringSet = res.RootMessageStringSet;

			var sb = new StringBuilder();
			sb.AppendLine(stringSet.GetStringRequired("Title"));
			var location = CENC.CENCHelpers.ExtractLocationAffixes(e.Hypocenter, out var affix, culture);
			// The place name is chosen in order: the context's name in the local culture first,
			// then the name parsed from the hypocenter text, and finally the context's name in the
			// invariant culture.
			if (!context.NameLocation(e.Latitude, e.Longitude, Local.Culture, ref culture, out var loc)) {
				if (location is not null) loc = location;
				else context.NameLocation(e.Latitude, e.Longitude, CultureInfo.InvariantCulture, ref culture, out loc);
			}
			sb.AppendFormat(culture, stringSet.GetStringRequired("Headline"), e.HappenTime, loc, e.Magnitude, affix ?? stringSet.GetStringRequired("DefaultType"));
			if (e.Depth is float depth) {
				sb.AppendFormat(culture, stringSet.GetStringOrDefault("HeadlineDepth", ""), e.Depth);
			}
			sb.AppendLine();
			if (e.Stations is not null) GenerateFromStations(sb, culture, stringSet, e.Stations);
			// A maximum intensity of 0 is spoken only when at least one station is present.
			if (e.MaxIntensity is float intensity
				&& (intensity != 0 || e.Stations is { Count: > 0 })) {
				sb.AppendLine(string.Format(culture, stringSet.GetStringRequired("IntensityMax"), intensity));
			}
			return new TTSEntry(culture, stringSet.GetStringRequired("Title"), sb.ToString(), 0, "eq_d");
		}

		private static void GenerateFromStations(StringBuilder sb, CultureInfo culture, IMessageStringSet res, IReadOnlyCollection<Station> stations) {
			int spokenAreaCount = 0;
			var itemFormat = res.GetStringRequired("Intensity");
			// Sorting first makes Distinct keep each area's highest reading. GroupBy keeps keys in
			// first-seen order, so groups stay descending. Math.Round rounds half to even, so 2.5
			// goes to 2 and 3.5 to 4. Example: A 4.6, B 4.2, A 3.1, C 1.2 becomes A 4.6, B 4.2, C
			// 1.2, giving groups 5:[A], 4:[B] and 1:[C].
			var intensityGroups = ExtractStationAreas(stations, culture, res)
				.OrderByDescending(p => p.intensity)
				.Distinct(AreaEqualityComparer.Instance)
				.GroupBy(p => (int)Math.Round(p.intensity));
			foreach (var area in intensityGroups) {
				// spokenAreaCount counts the areas spoken so far. A whole group is always added, so
				// the total can go past 10 before the loop stops.
				if (spokenAreaCount >= 10) break;
				// The first group gets the intro and is labelled as the maximum, whatever its key.
				if (spokenAreaCount == 0) {
					sb.Append(res.GetStringRequired("IntensityIntro"));
					var max = string.Format(culture, res.GetStringRequired("Maximum"), itemFormat);
					sb.AppendLine(string.Format(culture, res.GetStringRequired("IntensityArea"), max, area.Key, string.Join(
						res.GetStringRequired("MediumItemSeparator"),
						area.Select(p => p.area)
					)));
					spokenAreaCount += area.Count();
				}
				else if (area.Key > 1) {
					// Later groups are spoken only while their key is above 1. The first key at 1
					// or below ends the list because the remaining keys are lower; in the example,
					// C is never spoken.
					sb.AppendLine(string.Format(culture, res.GetStringRequired("IntensityArea"), itemFormat, area.Key, string.Join(
						res.GetStringRequired("MediumItemSeparator"),
						area.Select(p => p.area)
					)));
					spokenAreaCount += area.Count();
				}
				else break;
			}
		}

		private static IEnumerable<(string area, float intensity)> ExtractStationAreas(
			IEnumerable<Station> stations, CultureInfo culture, IMessageStringSet res
		) {
			foreach (var station in stations) {
				// Stations lacking either a province or a city name are skipped entirely.
				if (station.LocationName is not { Province: not null, City: not null } loc) continue;
				var areaName = GetAreaName(station.Code, loc.Province, loc.City, culture, res);
				yield return (areaName, station.Intensity);
			}
		}

		/// <summary>
		/// Areas match by exact ordinal name. The case-insensitive hash still gives equal names
		/// equal hashes.
		/// </summary>
		private sealed class AreaEqualityComparer : IEqualityComparer<(string area, float intensity)> {
			public static AreaEqualityComparer Instance { get; } = new();
			public bool Equals((string area, float intensity) p, (string area, float intensity) q) => p.area == q.area;
			public int GetHashCode((string area, float intensity) p) => p.area.GetHashCode(StringComparison.OrdinalIgnoreCase);
		}

		private static readonly Dictionary<string, string> _mapNetworkToProvince = new(StringComparer.OrdinalIgnoreCase) {
			{ "AH", "安徽" },
			{ "BJ", "北京" },
			{ "CQ", "重庆" },
			{ "FJ", "福建" },
			{ "GD", "广东" },
			{ "GS", "甘肃" },
			{ "GX", "广西" },
			{ "GZ", "贵州" },
			{ "HA", "河南" },
			{ "HB", "湖北" },
			{ "HE", "河北" },
			{ "HI", "海南" },
			{ "HL", "黑龙江" },
			{ "HN", "湖南" },
			{ "JL", "吉林" },
			{ "JS", "江苏" },
			{ "JX", "江西" },
			{ "LN", "辽宁" },
			{ "NM", "内蒙古" },
			{ "NX", "宁夏" },
			{ "QH", "青海" },
			{ "SC", "四川" },
			{ "SD", "山东" },
			{ "SH", "上海" },
			{ "SN", "陕西" },
			{ "SX", "山西" },
			{ "TJ", "天津" },
			{ "XJ", "新疆" },
			{ "XZ", "西藏" },
			{ "YN", "云南" },
			{ "ZJ", "浙江" },
		};
		/// <summary>
		/// If the station's own province fails, the station code is mapped to a province and tried
		/// again. If both fail, the formatted fallback from the first attempt is returned.
		/// </summary>
		private static string GetAreaName(string networkCode, string provincial, string municipal, CultureInfo culture, IMessageStringSet res) {
			if (TryGetAreaName(provincial, municipal, culture, res, out var r1)) return r1;
			if (_mapNetworkToProvince.TryGetValue(networkCode, out var prov2)
				&& TryGetAreaName(prov2, municipal, culture, res, out var r2)) return r2;
			return r1;
		}
		private static bool TryGetAreaName(
			string provincial, string municipal, CultureInfo culture, IMessageStringSet res, out string name
		) {
			var provKey = provincial;
			// On success provKey is cut down to the matched prefix, which is then the key for the
			// province's prefecture set.
			var prov = FindAreaName(ref provKey, res.GetStringSetRequired("Provinces"), 2, 3);
			var format = res.GetStringRequired("MacroregionFormat");
			if (prov is null) {
				name = string.Format(culture, format, provincial, municipal);
				return false;
			}
			var prefRes = res.GetStringSetRequired("Prefectures").GetStringSet(provKey);
			// A province with no prefecture table counts as fully resolved by its own name.
			if (prefRes is null) {
				name = prov;
				return true;
			}
			var muniKey = municipal;
			var muni = FindAreaName(ref muniKey, prefRes, 2, 4);
			if (muni is null) {
				name = string.Format(culture, format, prov, municipal);
				return false;
			}
			name = string.Format(culture, format, prov, muni);
			return true;
		}
		/// <summary>
		/// Tries ever shorter prefixes of k, from hi characters down to lo, and leaves k at the
		/// last prefix tried. For example, with lo 2 and hi 4, "ABCDE" tries "ABCD", "ABC" and then
		/// "AB". A key shorter than lo is never looked up and yields null.
		/// </summary>
		private static string? FindAreaName(ref string k, IMessageStringSet res, int lo, int hi) {
			for (int i = Math.Min(k.Length, hi); i >= lo; i--) {
				k = k[..i];
				var s = res.GetString(k);
				if (s is not null) return s;
			}
			return null;
		}
	}
}
