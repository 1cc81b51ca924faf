using System.Text.Json.Serialization;

namespace Pellaren.EEW.BMKGOpenData;

/// <summary>
/// The BMKG feeds.
/// </summary>
[JsonSerializable(typeof(BMKGFeed))]
[JsonSerializable(typeof(BMKGEarthquake[]))]
internal partial class SerializerContext : JsonSerializerContext;
