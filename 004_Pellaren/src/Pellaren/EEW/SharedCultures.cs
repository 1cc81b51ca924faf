using System.Collections.Concurrent;
using System.Globalization;

namespace Pellaren.EEW {
	/// <summary>
	/// Read-only cultures shared by name. "und" (undetermined) gives the invariant culture.
	/// </summary>
	public static class SharedCultures {
		private static readonly ConcurrentDictionary<string, CultureInfo> s_cultures = new(StringComparer.OrdinalIgnoreCase);

		public static CultureInfo Get(string name) => s_cultures.GetOrAdd(name,
			n => n == "und" ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(n));

		public static CultureInfo CurrentUICulture => CultureInfo.CurrentUICulture;
	}
}
