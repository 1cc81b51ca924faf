using System.Text.Json.Serialization;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx;

/// <summary>
/// The models of the feed's messages, in the feed's own member names.
/// </summary>
[JsonSerializable(typeof(SichuanEEW))]
[JsonSerializable(typeof(FujianEEW))]
[JsonSerializable(typeof(CENCEEW))]
[JsonSerializable(typeof(CWAEEW))]
[JsonSerializable(typeof(JMAEEW))]
[JsonSerializable(typeof(CENCEarthquake))]
internal sealed partial class SerializerContext : JsonSerializerContext;
