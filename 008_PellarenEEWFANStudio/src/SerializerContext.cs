using System.Text.Json.Serialization;
using Pellaren.EEW.FANStudio.Model;

namespace Pellaren.EEW.FANStudio;

/// <summary>
/// The feed's messages and the event data of its sources, in camel case ("shockTime",
/// "placeName").
/// </summary>
[JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase)]
[JsonSerializable(typeof(FANStudioAllWorker.Envelope))]
[JsonSerializable(typeof(BeijingEarthquake))]
[JsonSerializable(typeof(BCSFEarthquake))]
[JsonSerializable(typeof(CENCEarthquake))]
[JsonSerializable(typeof(EMSCEarthquake))]
[JsonSerializable(typeof(FSSNEarthquake))]
[JsonSerializable(typeof(GFZEarthquake))]
[JsonSerializable(typeof(GuangxiEarthquake))]
[JsonSerializable(typeof(HKOEarthquake))]
[JsonSerializable(typeof(KMAEarthquake))]
[JsonSerializable(typeof(NingxiaEarthquake))]
[JsonSerializable(typeof(ShanxiEarthquake))]
[JsonSerializable(typeof(USPEarthquake))]
[JsonSerializable(typeof(CEAEEW))]
[JsonSerializable(typeof(CWAEEW))]
[JsonSerializable(typeof(FujianEEW))]
[JsonSerializable(typeof(ICLEEW))]
[JsonSerializable(typeof(ShakeAlertEEW))]
[JsonSerializable(typeof(SichuanEEW))]
internal partial class SerializerContext : JsonSerializerContext;
