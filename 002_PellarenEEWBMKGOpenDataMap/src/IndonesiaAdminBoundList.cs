/*
 * Loads embedded Indonesian administrative boundary data once and answers name lookups against it.
 * The constructor parses level-2 geometries from a GeoJSON feature collection, plus level-2 and
 * level-3 center tables and an alias table. Each lookup first maps the name through the alias
 * table, then queries the chosen dictionary.
 */
using Pellaren.EEW.Models.GeoJSON;
using System.Collections.Generic;
using System.Text.Json;

namespace Pellaren.EEW.BMKGOpenData.Map {
	internal sealed class IndonesiaAdminBoundList {
		private static IndonesiaAdminBoundList s_instance;
		/// <summary>
		/// Built on the first read of Instance; construction throws InvalidOperationException when
		/// any resource deserializes to null.
		/// </summary>
		public static IndonesiaAdminBoundList Instance => s_instance ??= new IndonesiaAdminBoundList();
		public IReadOnlyDictionary<string, Geometry> Level2 { get; private set; }
		public IReadOnlyDictionary<string, Position?> Level2Center { get; private set; }
		public IReadOnlyDictionary<string, Position?> Level3Center { get; private set; }
		public IReadOnlyDictionary<string, string> Alias { get; private set; }
		private IndonesiaAdminBoundList() {
			var geoJson = JsonSerializer.Deserialize(Resources.IndonesiaAdminBounds.Level2, SerializerContext.Default.FeatureCollectionIndonesiaAdminBound2Properties);
			if (geoJson == null) throw new System.InvalidOperationException("Invalid Level2 data.");
			var level2 = new Dictionary<string, Geometry>();
			foreach (var feature in geoJson.Features){
				// Features without properties are skipped, so their names never appear in Level2.
				if (feature.Properties == null) continue;
				var name = feature.Properties.Level2EnglishName;
				// A name shared by two or more features keeps a null geometry, so TryGetLevel2
				// returns true for it with a null result.
				if (!level2.TryAdd(name, feature.Geometry)) {
					// Dupe key
					level2[name] = null;
				}
			}
			Level2 = level2;
			Level2Center = JsonSerializer.Deserialize(Resources.IndonesiaAdminBounds.Level2Center, SerializerContext.Default.IReadOnlyDictionaryStringNullablePosition) ?? throw new System.InvalidOperationException("Invalid Level2Center data.");
			Level3Center = JsonSerializer.Deserialize(Resources.IndonesiaAdminBounds.Level3Center, SerializerContext.Default.IReadOnlyDictionaryStringNullablePosition) ?? throw new System.InvalidOperationException("Invalid Level3Center data.");
			Alias = JsonSerializer.Deserialize(Resources.IndonesiaAdminBounds.Alias, SerializerContext.Default.IReadOnlyDictionaryStringString) ?? throw new System.InvalidOperationException("Invalid Alias data.");
		}
		/// <summary>
		/// Names with no alias entry are looked up exactly as given.
		/// </summary>
		private string GetAlias(string name) => Alias.TryGetValue(name, out var alias) ? alias : name;
		public bool TryGetLevel2(string name, out Geometry result) => Level2.TryGetValue(GetAlias(name), out result);
		public bool TryGetLevel2Center(string name, out Position? result) => TryGetCenter(Level2Center, name, out result);
		public bool TryGetLevel3Center(string name, out Position? result) => TryGetCenter(Level3Center, name, out result);
		private bool TryGetCenter(IReadOnlyDictionary<string, Position?> dict, string name, out Position? result) {
			// A found entry may itself hold a null position, so this can return true with a null
			// result.
			if (!dict.TryGetValue(GetAlias(name), out var center)) {
				result = default;
				return false;
			}
			result = center;
			return true;
		}
	}
}
