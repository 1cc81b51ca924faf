/*
 * Returns the localized source name from the root message set; the caller's culture goes through
 * the resource by reference and is non-null afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Pellaren.EEW.GlobalQuake {
	public static class SharedResources {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string SourceName([NotNull] ref CultureInfo culture) {
			using var lr = new LocalizedResource("", ref culture);
			return lr.RootMessageStringSet.GetStringRequired("SourceName");
		}
	}
}
