using System.Globalization;

namespace Pellaren.EEW.FERegion {
	/// <summary>
	/// The Flinn & Engdahl geographical region-based long name source.
	/// </summary>
	public class FERegionLongNamer : ILocationNamer {
		/// <inheritdoc/>
		public string Name(double lat, double lon, ref CultureInfo culture, ref int specificity) {
			// Specificity is always 3 here, whether or not a macroregion is prepended.
			specificity = (int)Report.LocationSpecificity.Region;
			return FERegionLookup.Instance.LookupLongName(lat, lon, ref culture);
		}
	}
}
