using Pellaren.Common.Compat;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.NOAA.Map.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.Json;

namespace Pellaren.EEW.NOAA.Map
{
	/// <summary>
	/// List of Pacific Tsunami Warning Center (PTWC) Tsunami Threat Zones
	/// </summary>
	internal sealed class PTWCTsunamiThreatZoneList
	{
		/// <summary>
		/// Lazily created on first access of Instance without locking, so two threads racing on
		/// first access may each build a list; either result holds the same data.
		/// </summary>
		private static PTWCTsunamiThreatZoneList? s_instance;

		/// <summary>
		/// Gets the singleton instance of <see cref="PTWCTsunamiThreatZoneList" />.
		/// </summary>
		public static PTWCTsunamiThreatZoneList Instance => s_instance ??= new PTWCTsunamiThreatZoneList();

		/// <summary>
		/// Gets the mapping between threat zone names and coordinates of their representative points.
		/// </summary>
		public IReadOnlyDictionary<string, IReadOnlyCollection<PointF>> Points { get; private set; }

		/// <summary>
		/// Gets the mapping between threat zone names and geographic data (PA shapefile).
		/// </summary>
		public IReadOnlyDictionary<string, IReadOnlyCollection<Geometry>> PAAreas { get; private set; }

		/// <summary>
		/// Gets the mapping between threat zone names and geographic data (CA shapefile).
		/// </summary>
		public IReadOnlyDictionary<string, IReadOnlyCollection<Geometry>> CAAreas { get; private set; }

		/// <summary>
		/// Gets the union of all threat zone geometries.
		/// </summary>
		public MultiPolygon Outline { get; private set; }

		private PTWCTsunamiThreatZoneList()
		{
			var list = JsonSerializer.Deserialize(
				GISDataResources.PTWCTsunamiThreatZones,
				SerializerContext.Default.ListPTWCTsunamiThreatZone
			) ?? throw new InvalidOperationException("Invalid PTWCTsunamiThreatZones data.");
			var points = new Dictionary<string, List<PointF>>();
			foreach (var item in list)
			{
				var point = new PointF(item.Longitude, item.Latitude);
				// The same point is filed under both Location and Name, so a zone can be looked up
				// by either; when both normalize to one key, the point is stored twice under it.
				AddArea(points, item.Location, point);
				AddArea(points, item.Name, point);
			}
			Points = points.ToDictionary(p => p.Key, p => (IReadOnlyCollection<PointF>)p.Value);

			var feature_pa = JsonSerializer.Deserialize(
				GISDataResources.PTWCTsunamiThreatZonesPA,
				SerializerContext.Default.FeatureCollectionPTWCTsunamiThreatZoneProperties
			) ?? throw new InvalidOperationException("Invalid PTWCTsunamiThreatZonesPA data.");
			PAAreas = ExtractAreas(feature_pa);

			var feature_ca = JsonSerializer.Deserialize(
				GISDataResources.PTWCTsunamiThreatZonesCA,
				SerializerContext.Default.FeatureCollectionPTWCTsunamiThreatZoneProperties
			) ?? throw new InvalidOperationException("Invalid PTWCTsunamiThreatZonesCA data.");
			CAAreas = ExtractAreas(feature_ca);

			var geom = JsonSerializer.Deserialize(
				GISDataResources.PTWCTsunamiThreatZonesOutline,
				GeoJSONSerializerContext.Default.GeometryCollection
			) ?? throw new InvalidOperationException("Invalid PTWCTsunamiThreatZonesOutline data.");
			// Single() throws unless the outline collection holds exactly one geometry, and the
			// cast throws unless that geometry is a MultiPolygon, so malformed outline data fails
			// construction.
			Outline = (MultiPolygon)geom.Geometries.Single();
		}

		private static Dictionary<string, IReadOnlyCollection<Geometry>> ExtractAreas(
			FeatureCollection<PTWCTsunamiThreatZoneProperties> f
		)
		{
			var areas = new Dictionary<string, List<Geometry>>();
			foreach (var feature in f.Features)
			{
				var prop = feature.Properties;
				// Features without properties carry no name to file under and are skipped.
				if (prop == null) continue;
				if (!string.IsNullOrEmpty(prop.Name)) AddArea(areas, prop.Name, feature.Geometry);
				// AlternativeNames is a '|'-separated list; each part becomes another key for the
				// same geometry, and blank parts are dropped by AddArea.
				if (!string.IsNullOrEmpty(prop.AlternativeNames))
					foreach (var name in prop.AlternativeNames.Split('|'))
						AddArea(areas, name, feature.Geometry);
			}
			return areas.ToDictionary(p => p.Key, p => (IReadOnlyCollection<Geometry>)p.Value);
		}

		private static void AddArea<T>(
			Dictionary<string, List<T>> areas, string key, T value
		)
		{
			// Null, empty or whitespace names add nothing rather than creating a blank key.
			if (string.IsNullOrWhiteSpace(key)) return;
			// Keys are normalized before grouping, so names differing only in what normalization
			// removes merge into one entry, and lookups must normalize the same way.
			key = Utils.NormalizeTsunamiThreatZoneName(key);
			if (!areas.TryGetValue(key, out var values))
				areas.Add(key, values = []);
			values.Add(value);
		}
	}
}
