using System.Collections.Generic;
using System.Text.Json.Serialization;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.NOAA.Map;

[JsonSerializable(typeof(FeatureCollection<NWSForecastZoneProperties>))]
[JsonSerializable(typeof(FeatureCollection<PTWCTsunamiThreatZoneProperties>))]
[JsonSerializable(typeof(List<PTWCTsunamiThreatZone>))]
[JsonSourceGenerationOptions(
    Converters = [
        typeof(PositionConverter),
    ],
    AllowOutOfOrderMetadataProperties = true
)]
internal sealed partial class SerializerContext : JsonSerializerContext
{
}
