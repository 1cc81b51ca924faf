#pragma warning disable CS8618, CS1591

using Pellaren.EEW.Models.GeoJSON;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.NOAA.Map;

[JsonSourceGenerationOptions(
	Converters = [typeof(PositionConverter)]
)]
[JsonSerializable(typeof(List<PTWCTsunamiThreatZone>))]
[JsonSerializable(typeof(FeatureCollection<NWSForecastZoneProperties>))]
[JsonSerializable(typeof(FeatureCollection<PTWCTsunamiThreatZoneProperties>))]
internal sealed partial class SerializerContext : JsonSerializerContext
{
}
