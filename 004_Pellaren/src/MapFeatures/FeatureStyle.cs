/*
 * Filters a feature's tags through its theme's tag filter and turns the kept tags into body, time
 * and station colors. ResolveAllColors chains ResolveTags into ResolveColors.
 */
using Pellaren.EEW;
using Pellaren.EEW.Colors;
using Pellaren.EEW.MapElement;
using Pellaren.EEW.Support;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MapFeatures
{
    /// <summary>
    /// Pairs a map feature with the theme that colors it.
    /// </summary>
    public record FeatureStyle(IBasicGenerator<MapFeatureElement> MapFeature, IReportTheme Palette)
    {
        /// <summary>
        /// Gets the tags that pass the theme's tag filter.
        /// </summary>
        public IEnumerable<KeyValuePair<TagTypeKey, object>> ResolveTags(IEnumerable<KeyValuePair<TagTypeKey, object>> tags)
        {
            var filteredKeys = Palette.TagFilter.FilterTagTypes(tags.Select(tag => tag.Key));
            // A read-only dictionary is rebuilt eagerly in the filter's key order by indexing each
            // filtered key.
            if (tags is IReadOnlyDictionary<TagTypeKey, object> readonlyTags)
            {
                var filteredTags = new Collection<KeyValuePair<TagTypeKey, object>>();
                foreach (var tag in filteredKeys)
                {
                    filteredTags.Add(new(tag, readonlyTags[tag]));
                }
                return filteredTags;
            }
            // ToLookup reads the filtered keys once, but Where is deferred, so the input tags are
            // read again in their original order when the result is enumerated.
            var lookup = filteredKeys.ToLookup(tag => tag);
            return tags.Where(tag => lookup.Contains(tag.Key));
        }

        public void ResolveColors(IEnumerable<KeyValuePair<TagTypeKey, object>> tags, out IColor bodyColor, out IColor timeColor, out IColor stationColor)
        {
            // The body color is resolved first because the next two schemes take it as input.
            bodyColor = Palette.ColorScheme.From(tags);
            timeColor = Palette.SubColorScheme.From(tags, bodyColor);
            stationColor = Palette.AccentColorScheme.From(tags, bodyColor);
        }
        public void ResolveAllColors(IEnumerable<KeyValuePair<TagTypeKey, object>> tags, out IColor bodyColor, out IColor timeColor, out IColor stationColor)
        {
            var processedTags = ResolveTags(tags);
            ResolveColors(processedTags, out bodyColor, out timeColor, out stationColor);
        }
    }
}
