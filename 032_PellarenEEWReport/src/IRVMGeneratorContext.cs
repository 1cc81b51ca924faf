using System.Globalization;

namespace Pellaren.EEW.Report {
	/// <summary>
	/// What report generators get from the engine: the severity scheme and the location namer.
	/// </summary>
	public interface IRVMGeneratorContext {
		ISeverityScheme SeverityScheme { get; }

		/// <summary>
		/// Names a point for the target culture from the source's culture; false when it is not
		/// renamed.
		/// </summary>
		bool NameLocation(double lat, double lon, CultureInfo localCulture, ref CultureInfo targetCulture, out string name, out int specificity);

		/// <summary>
		/// Sets the report's location and its specificity; false, leaving them, when the point is
		/// not renamed, so the caller uses the source's own name.
		/// </summary>
		public bool NameLocationTo(ReportViewModel vm, double lat, double lon, CultureInfo sourceCulture, CultureInfo engineCulture) {
			if (!NameLocation(lat, lon, sourceCulture, ref engineCulture, out var name, out var specificity)) return false;
			vm.Location = name;
			vm.LocationSpecificity = (LocationSpecificity)specificity;
			return true;
		}
	}
}
