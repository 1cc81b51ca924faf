using System.Globalization;

namespace Pellaren.EEW.FERegion {
	/// <summary>
	/// The Flinn & Engdahl geographical region-based short name source.
	/// </summary>
	public class FERegionShortNamer : ILocationNamer {
		/// <inheritdoc/>
		public string Name(double lat, double lon, ref CultureInfo culture, ref int specificity) {
			// Specificity is always 3, the same as for the long namer.
			specificity = (int)Report.LocationSpecificity.Region;
			return FERegionLookup.Instance.LookupName(lat, lon, ref culture);
		}
	}
}
