using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Pellaren.EEW.FANStudio {
	public static class SharedResources {
		/// <summary>
		/// The name of one source of the feed, keyed by its model's name ("CEAEEW"), or "All" for
		/// the whole feed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string SourceName(string key, [NotNull] ref CultureInfo? culture) {
			using var lr = new LocalizedResource("", ref culture);
			var root = lr.RootMessageStringSet;
			return string.Format(culture, root.GetStringRequired("SourceName"), root.GetStringSetRequired("Sources").GetStringRequired(key));
		}
	}
}
