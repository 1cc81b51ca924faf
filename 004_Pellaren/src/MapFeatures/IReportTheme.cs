/*
 * Groups the getter-only parts of a report theme: severity, color, sub-color and accent schemes, a
 * tag filter and a layout collection.
 */
using Pellaren.EEW.Colors;
using Pellaren.EEW.Report;
using Pellaren.EEW.Support;

namespace MapFeatures;

public interface IReportTheme {
	ISeverityScheme SeverityScheme { get; }
	IColorScheme ColorScheme { get; }
	ISubColorScheme SubColorScheme { get; }
	ISubColorScheme AccentColorScheme { get; }
	ITagTypeFilter TagFilter { get; }
	TaggedPropertyCollection Layout { get; }
}
