/*
 * Decides whether a culture can serve a target culture by walking the culture's parent chain up to
 * the invariant culture. At each level it accepts an exact name match, or a compatibility list for
 * that level's name that contains the target or one of the target's parents.
 */
using Pellaren.Common.Compat;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Pellaren.EEW.Support
{
    public static class CultureFallback
    {
        public static bool MatchesCulture(IReadOnlyDictionary<string, IReadOnlyCollection<string>> compatibleCultures, CultureInfo? culture, CultureInfo? target)
        {
            ThrowHelper.ThrowIfNull(compatibleCultures, nameof(compatibleCultures));
            // A null target matches only a null culture, and a null culture never matches a
            // non-null target.
            if (target == null) return culture == null;
            if (culture == null) return false;
            if (culture.Name == target.Name) return true;
            if (compatibleCultures.TryGetValue(culture.Name, out var compatibles))
            {
                if (ContainsCulture(compatibles, target))
                {
                    return true;
                }
            }
            // The invariant culture is its own parent, which ends the walk; for example, ja-JP
            // with target ja fails its own level and then matches at its parent ja.
            if (culture.Parent.Equals(culture)) return false;
            return MatchesCulture(compatibleCultures, culture.Parent, target);
        }
        private static bool ContainsCulture(IReadOnlyCollection<string> cultureNames, CultureInfo culture)
        {
            if (cultureNames.Contains(culture.Name))
            {
                return true;
            }
            if (culture.Parent.Equals(culture)) return false;
            return ContainsCulture(cultureNames, culture.Parent);
        }
    }
}
