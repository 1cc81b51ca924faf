/*
 * Builds LocalizedResource objects for a culture by passing an empty string and the culture by
 * reference to the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;

#nullable enable

namespace Pellaren.EEW.Support;

public static class LocalizedResourceFactory
{
    /// <summary>
    /// The NotNull attribute tells callers that culture is non-null once this call returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LocalizedResource BuildLocalizedResource([NotNull] ref CultureInfo? culture)
    {
        return new("", ref culture);
    }
    public static LocalizedResource GetLocalizedResource(CultureInfo culture)
    {
        return BuildLocalizedResource(ref culture);
    }
}
