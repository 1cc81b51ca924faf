using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using Pellaren.EEW.FERegion.Resources;

namespace Pellaren.EEW.FERegion {
	internal sealed class FERegionLookup {
		private static FERegionLookup? s_instance;
		/// <summary>
		/// This lazy creation is not synchronized, so concurrent first calls may each build a
		/// table; one of them is kept.
		/// </summary>
		public static FERegionLookup Instance => s_instance ?? (s_instance = new());

		#region Table

		/// <summary>
		/// Each line is "regionNumber&lt;TAB&gt;macroregionKey"; blank lines are skipped, and a
		/// repeated region number makes ToDictionary throw.
		/// </summary>
		private static Dictionary<ushort, string> LoadMacroRegions() {
			return Resources.FERegionLookupData.Macroregions
				.Split('\n', StringSplitOptions.RemoveEmptyEntries)
				.Select((string l) => {
					var e = l.Trim().Split('\t');
					return new KeyValuePair<ushort, string>(ushort.Parse(e[0], CultureInfo.InvariantCulture), e[1]);
				})
				.ToDictionary(kv => kv.Key, kv => kv.Value);
		}
		private static readonly Lazy<Dictionary<ushort, string>> _macroregions = new(LoadMacroRegions);

		/// <summary>
		/// Indexed as [longitude cell, latitude cell], one region number per 1-degree square.
		/// </summary>
		private readonly ushort[,] _table = new ushort[360, 180];

		public FERegionLookup() {
			// The data is read column by column: all 180 latitude cells for one longitude, then
			// the next, as unsigned 16-bit values in little-endian order.
			using var ms = new MemoryStream(FERegionLookupData.Data);
			using var br = new BinaryReader(ms);
			for (int i = 0; i < 360; i++) {
				for (int j = 0; j < 180; j++) {
					_table[i, j] = br.ReadUInt16();
				}
			}
		}

		/// <summary>
		/// Looks up the <paramref name="latitude"/> and <paramref name="longitude"/> from the table.
		/// </summary>
		/// <param name="latitude">The latitude.</param>
		/// <param name="longitude">The longitude.</param>
		/// <returns>The Flinn & Engdahl geographical region number.</returns>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="latitude"/> is out of the range [-90, 90].</exception>
		public ushort Lookup(int latitude, int longitude) {
			// Latitude 90 is accepted but folded into the 89 row, since the table has only 180
			// rows (indices 0 to 179).
			if (latitude < -90 || latitude > 90) throw new ArgumentOutOfRangeException(nameof(latitude));
			if (latitude == 90) latitude = 89;
			// Shifting by 180 maps the longitude range [-180, 180) to columns 0 to 359; 180 wraps
			// to column 0. A longitude below -180 or at 540 and above leaves a negative or
			// out-of-range index, so the array access throws.
			longitude += 180;
			longitude %= 360;
			// Row index is latitude plus 90, so -90 maps to row 0 and 89 to row 179.
			latitude += 90;
			return _table[longitude, latitude];
		}

		/// <inheritdoc cref="Lookup(int, int)"/>
		public ushort Lookup(double latitude, double longitude) {
			// Floor rather than truncation keeps negative coordinates in the right cell: -0.5
			// gives -1, not 0. Latitudes between 90 and 91 floor to 90 and so pass the range
			// check.
			return Lookup((int)Math.Floor(latitude), (int)Math.Floor(longitude));
		}

		#endregion Table

		#region Name

		/// <param name="latitude">The latitude.</param>
		/// <param name="longitude">The longitude.</param>
		/// <param name="culture">The user's culture.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="latitude"/> is out of the range [-90, 90].</exception>
		/// <inheritdoc cref="Lookup(int, int)"/>
		/// <returns>The Flinn & Engdahl geographical region name in <paramref name="culture"/> culture.</returns>
		public string LookupName(int latitude, int longitude, [NotNull] ref CultureInfo culture) {
			// The culture is passed by reference, so callers see the culture the resource actually
			// resolved to.
			using var resource = new LocalizedResource("", ref culture);
			var messageStringSet = resource.RootMessageStringSet;
			var key = Lookup(latitude, longitude);
			return messageStringSet.GetString(key.ToString(CultureInfo.InvariantCulture));
		}

		/// <inheritdoc cref="LookupName(int, int, ref CultureInfo)"/>
		public string LookupName(double latitude, double longitude, [NotNull] ref CultureInfo culture) {
			using var resource = new LocalizedResource("", ref culture);
			var messageStringSet = resource.RootMessageStringSet;
			var key = Lookup(latitude, longitude);
			return messageStringSet.GetString(key.ToString(CultureInfo.InvariantCulture));
		}

		/// <inheritdoc cref="LookupName(int, int, ref CultureInfo)"/>
		public string LookupName(int latitude, int longitude, CultureInfo culture) {
			return LookupName(latitude, longitude, ref culture);
		}

		/// <inheritdoc cref="LookupName(int, int, ref CultureInfo)"/>
		public string LookupName(double latitude, double longitude, CultureInfo culture) {
			return LookupName(latitude, longitude, ref culture);
		}

		#endregion Name

		#region Long name

		/// <inheritdoc cref="LookupName(int, int, ref CultureInfo)"/>
		/// <returns>The Flinn & Engdahl geographical region name in <paramref name="culture"/> culture along with the macroregion information.</returns>
		public string LookupLongName(int latitude, int longitude, [NotNull] ref CultureInfo culture) {
			using var resource = new LocalizedResource("", ref culture);
			var messageStringSet = resource.RootMessageStringSet;
			var key = Lookup(latitude, longitude);
			var name = messageStringSet.GetString(key.ToString(CultureInfo.InvariantCulture));
			// Regions without a macroregion entry return the plain name, with no format applied.
			if (_macroregions.Value.TryGetValue(key, out var macroKey))
				return string.Format(culture, messageStringSet.GetStringRequired("MacroregionFormat"), messageStringSet.GetString(macroKey), name);
			return name;
		}

		/// <inheritdoc cref="LookupLongName(int, int, ref CultureInfo)"/>
		/// <param name="latitude">The latitude.</param>
		/// <param name="longitude">The longitude.</param>
		/// <inheritdoc cref="Lookup(double, double)"/>
		public string LookupLongName(double latitude, double longitude, [NotNull] ref CultureInfo culture) {
			using var resource = new LocalizedResource("", ref culture);
			var messageStringSet = resource.RootMessageStringSet;
			var key = Lookup(latitude, longitude);
			var name = messageStringSet.GetString(key.ToString(CultureInfo.InvariantCulture));
			if (_macroregions.Value.TryGetValue(key, out var macroKey))
				return string.Format(culture, messageStringSet.GetStringRequired("MacroregionFormat"), messageStringSet.GetString(macroKey), name);
			return name;
		}

		/// <inheritdoc cref="LookupLongName(int, int, ref CultureInfo)"/>
		public string LookupLongName(int latitude, int longitude, CultureInfo culture) {
			return LookupLongName(latitude, longitude, ref culture);
		}

		/// <inheritdoc cref="LookupLongName(double, double, ref CultureInfo)"/>
		public string LookupLongName(double latitude, double longitude, CultureInfo culture) {
			return LookupLongName(latitude, longitude, ref culture);
		}

		#endregion Long name
	}
}
