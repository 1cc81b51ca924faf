using Pellaren.EEW.JMA.Map.Resources;
using Pellaren.EEW.Models.GeoJSON;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Pellaren.EEW.JMA.Map {
	/// <summary>
	/// The JMA forecast areas of earthquake information (地震情報／細分区域) and their shapes.
	/// </summary>
	public sealed class JMAAreaForecastList {
		/// <summary>
		/// Built on first use without locking; threads racing here may each read the data.
		/// </summary>
		private static JMAAreaForecastList? s_instance;
		public static JMAAreaForecastList Instance => s_instance ??= new JMAAreaForecastList();

		/// <summary>
		/// The shape (a polygon or multi-polygon) of each area, by area code.
		/// </summary>
		public IReadOnlyDictionary<string, Geometry> Areas { get; }

		private JMAAreaForecastList() {
			using var stream = JMAMapResources.Open("area_forecast.json");
			var collection = JsonSerializer.Deserialize(stream, SerializerContext.Default.FeatureCollectionJMAAreaProperties)
				?? throw new InvalidOperationException("Invalid area_forecast data.");
			var areas = new Dictionary<string, Geometry>();
			foreach (var feature in collection.Features) areas[feature.Properties.Code] = feature.Geometry;
			Areas = areas;
		}
	}
}
