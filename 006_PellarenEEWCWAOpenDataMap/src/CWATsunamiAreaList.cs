using Pellaren.EEW.CWAOpenData.Map.Resources;
using Pellaren.EEW.Models.GeoJSON;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Pellaren.EEW.CWAOpenData.Map {
	/// <summary>
	/// The coastal tsunami warning areas as lines, by the name the reports give them, and the land
	/// outline (polygons) they are masked with; read once from the resources.
	/// </summary>
	internal sealed class CWATsunamiAreaList {
		private static CWATsunamiAreaList? s_instance;
		public static CWATsunamiAreaList Instance => s_instance ??= new();

		public IReadOnlyDictionary<string, Geometry> Areas { get; }
		public IReadOnlyList<Polygon> Outline { get; }

		private CWATsunamiAreaList() {
			var areas = JsonSerializer.Deserialize(CWATsunamiAreas.GISData, SerializerContext.Default.FeatureCollectionCWATsunamiAreaProperties)!;
			Areas = areas.Features.ToDictionary(f => f.Properties.Name, f => f.Geometry);
			var outline = JsonSerializer.Deserialize(CWATsunamiAreas.GISDataOutline, SerializerContext.Default.FeatureCollectionCWATsunamiAreaProperties)!;
			Outline = outline.Features.Select(f => (Polygon)f.Geometry).ToList();
		}
	}
}
