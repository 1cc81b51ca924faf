using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Pellaren.EEW.CWAOpenData;

/// <summary>
/// A static class that holds shared localized messages.
/// </summary>
public static class SharedResources
{
	/// <summary>
	/// Creates the name of the data source of a specified event type.
	/// </summary>
	/// <param name="eventType">The event type.</param>
	/// <param name="culture">The culture info.</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string SourceName(string eventType, [NotNull] ref CultureInfo? culture)
	{
		// On return the culture argument is non-null, as the NotNull attribute promises callers.
		using var lr = new LocalizedResource($"{typeof(SharedResources).Namespace}.SharedResources", ref culture);
		var root = lr.RootMessageStringSet;
		// If the "EventTypes" set is missing, the null argument formats as an empty string.
		return string.Format(culture, root.GetStringRequired("SourceName"), root.GetStringSet("EventTypes")?.GetString(eventType));
	}
}
