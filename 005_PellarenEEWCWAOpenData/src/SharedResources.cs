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
	/// <param name="e">The event type.</param>
	/// <param name="i">The culture info.</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string SourceName(string e, [NotNull] ref CultureInfo? i)
	{
		// On return the culture argument is non-null, as the NotNull attribute promises callers.
		using var r = new LocalizedResource($"{typeof(SharedResources).Namespace}.SharedResources", ref i);
		var r2 = r.RootMessageStringSet;
		// If the "EventTypes" set is missing, the null argument formats as an empty string.
		return string.Format(i, r2.GetStringRequired("SourceName"), r2.GetStringSet("EventTypes")?.GetString(e));
	}
}
