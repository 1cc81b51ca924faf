using System.Text.Json.Serialization;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.EMSC;

/// <summary>
/// The messages of the EMSC real-time feed.
/// </summary>
[JsonSerializable(typeof(EMSCRealTimeAction))]
[JsonSourceGenerationOptions(Converters = [typeof(PositionConverter)], AllowOutOfOrderMetadataProperties = true)]
internal partial class SerializerContext : JsonSerializerContext;
