/*
 * Builds a LocalizedResource with an empty key for a culture, passed either by reference or by
 * value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Pellaren.EEW.Core;

public static class CoreMessages
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static LocalizedResource Generic([NotNull] ref CultureInfo? l) => new("", ref l);
	public static LocalizedResource Generic(CultureInfo? l) => Generic(ref l);
}
