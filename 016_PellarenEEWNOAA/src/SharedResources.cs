/*
 * Reads the localized "SourceName" text under SourceFactory's category prefix, disposes the
 * resource after reading, and guarantees a non-null culture on return.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Pellaren.EEW.NOAA;

public static class SharedResources {
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string SourceName([NotNull] ref CultureInfo? culture) {
		using var rm = new LocalizedResource(LocalText.GetCategoryPrefix<EEW.NOAA.SourceFactory>(), ref culture);
		return rm.RootMessageStringSet.GetStringRequired("SourceName");
	}
}
