using System.Text.Json.Serialization;

namespace Pellaren.EEW.UpdateChecker;

/// <summary>
/// The newest version of the app for a platform, by its name ("1.3.0").
/// </summary>
public record VersionInfo([property: JsonPropertyName("name")] string Name);

/// <summary>
/// The check found no version newer than the running one, whose name it carries.
/// </summary>
public sealed record NullVersionInfo(string Name) : VersionInfo(Name);

/// <summary>
/// The answers of the update endpoint.
/// </summary>
[JsonSerializable(typeof(VersionInfo))]
internal partial class SerializerContext : JsonSerializerContext;
