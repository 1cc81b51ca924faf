namespace Pellaren.EEW.NOAA;

/// <summary>
/// Stands for the NOAA source: the messages of the source as a whole (its name) are filed under
/// this type's namespace (see <see cref="SharedResources"/>).
/// </summary>
public sealed class SourceFactory {
}
