using Pellaren.EEW.JMA.Map.Resources;
using Pellaren.EEW.Models.GeoJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Pellaren.EEW.JMA.Map {
	/// <summary>
	/// The JMA tsunami forecast areas (津波予報区) as coastlines, and the land they are drawn
	/// against.
	/// </summary>
	public sealed class JMAAreaTsunamiList {
		/// <summary>
		/// Built on first use without locking; threads racing here may each read the data.
		/// </summary>
		private static JMAAreaTsunamiList? s_instance;
		public static JMAAreaTsunamiList Instance => s_instance ??= new JMAAreaTsunamiList();

		/// <summary>
		/// The coastline (a line or multi-line) of each tsunami forecast area, by area code.
		/// </summary>
		public IReadOnlyDictionary<string, Geometry> Areas { get; }

		/// <summary>
		/// The land as polygons (rings of positions, the first the outline): the earthquake forecast
		/// areas together cover it, so their shapes are taken.
		/// </summary>
		public IReadOnlyCollection<Position[][]> Outline { get; }

		private JMAAreaTsunamiList() {
			using var stream = JMAMapResources.Open("area_tsunami.json");
			var collection = JsonSerializer.Deserialize(stream, SerializerContext.Default.FeatureCollectionJMAAreaProperties)
				?? throw new InvalidOperationException("Invalid area_tsunami data.");
			var areas = new Dictionary<string, Geometry>();
			foreach (var feature in collection.Features) areas[feature.Properties.Code] = feature.Geometry;
			Areas = areas;
			Outline = JMAAreaForecastList.Instance.Areas.Values.SelectMany(g => g switch {
				Polygon p => [p.Coordinates],
				MultiPolygon mp => mp.Coordinates,
				_ => Array.Empty<Position[][]>(),
			}).ToList();
		}
	}
}
