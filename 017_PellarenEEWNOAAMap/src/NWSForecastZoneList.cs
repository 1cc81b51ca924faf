/*
 * Loads NWS forecast zone geometry from embedded GeoJSON resources on first use of Instance and
 * keeps it for later calls. Areas maps each StateZone code to line geometry, and Outline holds the
 * single multipolygon used as a drawing mask.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Pellaren.EEW.Map;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.NOAA.Map
{
	sealed class NWSForecastZoneList
	{
		private static NWSForecastZoneList? s_instance;
		public static NWSForecastZoneList Instance => s_instance ??= new();

		public IReadOnlyDictionary<string, IEnumerable<IEnumerable<PointF>>> Areas { get; private set; }
		public MultiPolygon Outline { get; private set; }

		private NWSForecastZoneList()
		{
			// A null deserialization result raises InvalidOperationException.
			FeatureCollection<NWSForecastZoneProperties> featureCollection = JsonSerializer.Deserialize(Resources.GISDataResources.NWSForecastZones, SerializerContext.Default.FeatureCollectionNWSForecastZoneProperties) ?? throw new InvalidOperationException("Invalid NWSForecastZones data.");
			// Features that share a StateZone are merged; null geometries are skipped. Each value
			// is a deferred query, so the conversion runs again every time a value is enumerated.
			Areas = featureCollection.Features
				.GroupBy(i => i.Properties.StateZone)
				.ToDictionary(i => i.Key, i => i.Select(f => f.Geometry).Where(g => g != null).SelectMany(g => GeoJSONMapUtils.ToMultiLine(g!)));
			GeometryCollection geometries = JsonSerializer.Deserialize(Resources.GISDataResources.NWSForecastZonesOutline, Models.GeoJSON.GeoJSONSerializerContext.Default.GeometryCollection) ?? throw new InvalidOperationException("Invalid NWSForecastZonesOutline data.");
			// Single throws unless the resource holds exactly one geometry, and the cast throws if
			// that geometry is not a MultiPolygon.
			Outline = (MultiPolygon)geometries.Geometries.Single();
		}
	}
}
