using System;
using System.IO;
using System.Linq;
using Pellaren.EEW.Report;
using Pellaren.EEW.USGS.Model;

namespace Pellaren.EEW.USGS {
	public static class USGSHelpers {
		/// <summary>
		/// Gal per %g.
		/// </summary>
		private const double GalPerPercentG = 9.80665;

		/// <summary>
		/// The ground motion the contours show ("mmi", "pga", "pgv", "psa0p3"...): from the file
		/// they came from (download/cont_mmi.json gives "mmi"), else from the units of their levels.
		/// </summary>
		public static string? GetOrInferName(USGSContours e) {
			if (e.Name != null) {
				var name = Path.GetFileNameWithoutExtension(e.Name);
				return name.StartsWith("cont_", StringComparison.Ordinal) ? name["cont_".Length..] : name;
			}
			return e.Features.FirstOrDefault()?.Properties.Units switch {
				"mmi" => "mmi",
				"pctg" => "pga",
				"cms" => "pgv",
				_ => null,
			};
		}

		/// <summary>
		/// The report property type of a ground motion; null for one without (spectral
		/// accelerations). "mi" is ShakeMap's older name of the intensity contours.
		/// </summary>
		public static ReportViewModelPropertyType? GetPropertyType(string? name) => name switch {
			"mmi" or "mi" => new("Intensity:MMI"),
			"pga" => new("PGA"),
			"pgv" => new("PGV"),
			_ => null,
		};

		/// <summary>
		/// A contour level's value in the unit the severity schemes take: intensities and cm/s as
		/// they are, %g in gal.
		/// </summary>
		public static IConvertible? ExtractPropertyValue(USGSContourProperties p) =>
			p.Units == "pctg" ? p.Value * GalPerPercentG : p.Value;
	}
}
