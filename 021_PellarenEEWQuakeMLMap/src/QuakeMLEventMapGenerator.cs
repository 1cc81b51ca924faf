/*
 * Turns a QuakeML event into a map group with one hypocenter marker per origin.
 */
using Pellaren.Common.Compat;
using QuakeML;
using System.Drawing;
using Pellaren.EEW.Map;
using System.Globalization;
namespace Pellaren.EEW.QuakeML.Map
{
    public class QuakeMLEventMapGenerator
        : IContextedGenerator<Event, IMapGeneratorContext, MapElement>
    {
        public MapElement Generate(Event e, IMapGeneratorContext context, ref CultureInfo culture)
        {
            ThrowHelper.ThrowIfNull(e, nameof(e));
            var group = new GroupElement();
            // The ref parameter hands invariant culture back to the caller, whatever culture was
            // passed in.
            culture = CultureInfo.InvariantCulture;
            // A null or empty origin array yields an empty group.
            if (e.origin?.Length > 0) foreach (var origin in e.origin)
                group.Elements.Add(new HypocenterElement(new PointF((float)origin.longitude.value, (float)origin.latitude.value)));
            return group;
        }
    }
}
