using Pellaren.EEW.Models.GeoJSON;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.NOAA.Map {
	// https://learn.microsoft.com/en-us/dotnet/standard/serialization/system-text-json/source-generation
#pragma warning disable CS8618
	[JsonSourceGenerationOptions(Converters = [
		typeof(PositionConverter),
	])]
	[JsonSerializable(typeof(List<PTWCTsunamiThreatZone>))]
	[JsonSerializable(typeof(FeatureCollection<NWSForecastZoneProperties>))]
	[JsonSerializable(typeof(FeatureCollection<PTWCTsunamiThreatZoneProperties>))]
#pragma warning restore CS8618
	partial class SerializerContext : JsonSerializerContext;
}
