/*
 * Orders tagged report properties by a fixed priority per tag type, where a lower number sorts
 * first. A type with no entry of its own inherits the nearest ancestor's priority through its
 * Parent chain, and a type with no such ancestor sorts last. TopTagTypeSelector uses these
 * priorities to keep only the highest-priority tag type.
 */
using Pellaren.EEW;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;
using System.Linq;
using TagTypeKeys = Pellaren.EEW.TagTypeKeys;

namespace Pellaren.EEW.Support
{
    public class TagTypePriorityComparer : IComparer<ReportProperty>
    {
        static TagTypePriorityComparer? _instance;
        public static TagTypePriorityComparer Instance => _instance ?? (_instance = new TagTypePriorityComparer());
        private readonly Dictionary<TagTypeKey, int> priorities;
        /// <summary>
        /// Walks up from the key through its parents and returns the first priority found; for
        /// example, a key with no entry whose parent is MagnitudeJMA gets 42.
        /// </summary>
        internal int? FindPriority(TagTypeKey key)
        {
            while (key is not null)
            {
                if (priorities.TryGetValue(key, out var priority)) return priority;
                key = key.Parent;
            }
            return null;
        }
        /// <summary>
        /// An unknown type gets int.MaxValue, so it sorts after every listed type.
        /// </summary>
        internal int GetPriority(TagTypeKey key) => FindPriority(key) ?? int.MaxValue;
        public int Compare(ReportProperty? x, ReportProperty? y)
        {
            if (x == null) return y == null ? 0 : -1;
            if (y == null) return 1;
            // Both arguments must be TaggedProperty instances; any other ReportProperty throws
            // InvalidCastException here.
            var xo = GetPriority(((TaggedProperty)x).Type);
            var yo = GetPriority(((TaggedProperty)y).Type);
            var res = xo.CompareTo(yo);
            if (res != 0) return res;
            // Negating puts higher Severity first among equal priorities.
            return -x.Severity.CompareTo(y.Severity);
        }
        /// <summary>
        /// Reports whether the property's type or any of its ancestors has an entry, unlike
        /// GetPriority, which hides the missing case behind int.MaxValue.
        /// </summary>
        public bool HasPriority(ReportProperty? rp)
        {
            if (rp == null) return false;
            return FindPriority(((TaggedProperty)rp).Type).HasValue;
        }
        public TagTypePriorityComparer()
        {
            var priorities = new Dictionary<TagTypeKey, int>();
            // Severity at -1 sorts ahead of every other listed type. Several intensity types share
            // 20, so ties among them fall through to the Severity comparison.
            priorities.Add(TagTypeKeys.Severity, -1);
            priorities.Add(TagTypeKeys.IntensityJMA, 20);
            priorities.Add(TagTypeKeys.IntensityJMALPGM, 21);
            priorities.Add(TagTypeKeys.IntensityCWASIS, 20);
            priorities.Add(TagTypeKeys.IntensityMMI, 20);
            priorities.Add(TagTypeKeys.IntensityCSIS, 7);
            priorities.Add(TagTypeKeys.Intensity, 23);
            priorities.Add(TagTypeKeys.TsunamiHeight, 24);
            priorities.Add(TagTypeKeys.PlumeHeightAboveCrater, 24);
            priorities.Add(TagTypeKeys.PGA, 31);
            priorities.Add(TagTypeKeys.PGV, 32);
            priorities.Add(TagTypeKeys.MagnitudeMoment, 41);
            priorities.Add(TagTypeKeys.MagnitudeJMA, 42);
            priorities.Add(TagTypeKeys.MagnitudeRichter, 43);
            priorities.Add(TagTypeKeys.MagnitudeSurfaceWave, 44);
            priorities.Add(TagTypeKeys.Magnitude, 45);
            priorities.Add(TagTypeKeys.HypocenterDepth, 50);
            this.priorities = priorities;
        }
    }
    public class TopTagTypeSelector : ITagTypeFilter
    {
        static TopTagTypeSelector? _instance;
        public static TopTagTypeSelector Instance => _instance ?? (_instance = new TopTagTypeSelector());
        /// <summary>
        /// OrderBy is stable, so among equal priorities the first in input order is kept. Take(1)
        /// yields at most one key and yields nothing for empty input.
        /// </summary>
        public IEnumerable<TagTypeKey> FilterTagTypes(IEnumerable<TagTypeKey> tagTypes) => tagTypes.OrderBy(TagTypePriorityComparer.Instance.GetPriority).Take(1);
    }
}
