/*
 * Turns a real-time event action into a map element: a group holding a hypocenter marker when the
 * action carries an event, and an empty group otherwise.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW;
using Pellaren.EEW.EMSC;
using Pellaren.EEW.Map;
using System.Globalization;

namespace Pellaren.EEW.EMSC.Map {
	public class EMSCRealTimeEventMapGenerator : IContextedGenerator<EMSCRealTimeAction, IMapGeneratorContext, MapElement> {
		public MapElement Generate(EMSCRealTimeAction e, IMapGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			GroupElement result = new();
			// The caller's culture is replaced through the ref parameter with the invariant
			// culture.
			culture = CultureInfo.InvariantCulture;
			var eq = e.Event;
			if (eq != null) {
				// Coordinates are passed longitude first, then latitude.
				result.Elements.Add(new HypocenterElement(new(eq.Longitude, eq.Latitude)));
			}
			return result;
		}
	}
}
