/*
 * Decides whether a source culture matches a target culture by walking up the source's parent
 * chain. A step matches if its name equals the target's, or if the map lists for it a name equal
 * to the target's or to one of the target's parents.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Pellaren.Common.Compat;

namespace Pellaren.EEW.Core;

public static class CultureHelpers
{
	[SuppressMessage("csharpsquid", "S127")]
	public static bool IsMatchedCultures(IReadOnlyDictionary<String, IReadOnlyCollection<String>> map, CultureInfo? src, CultureInfo? dst)
	{
		ThrowHelper.ThrowIfNull(map, nameof(map));
		if (dst == null) return src == null;
		if (src == null) return false;
		if (src.Name == dst.Name) return true;

		if (map.TryGetValue(src.Name, out var eq) && IsMatchedCultures(eq, dst))
			return true;
		// The invariant culture is its own parent, so this stops the walk up the chain.
		if (src.Parent.Equals(src))
			return false;
		return IsMatchedCultures(map, src.Parent, dst);
	}

	private static bool IsMatchedCultures(IReadOnlyCollection<String> t, CultureInfo? l)
	{
		if (t.Contains(l!.Name))
			return true;
		if (l == null || l.Parent.Equals(l))
			return false;
		return IsMatchedCultures(t, l.Parent);
	}
}
