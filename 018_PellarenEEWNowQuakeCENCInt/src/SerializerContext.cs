using System.Text.Json.Serialization;

namespace Pellaren.EEW.NowQuakeCENCInt;

/// <summary>
/// The messages of the NowQuake CENC Int feed.
/// </summary>
[JsonSerializable(typeof(Model.WsMessage))]
internal partial class SerializerContext : JsonSerializerContext;
