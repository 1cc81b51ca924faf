using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pellaren.EEW.JMAAtom.Model.Seismology {
	public class Intensity {
		public IntensityDetail? Observation { get; set; }
	}

	/// <summary>
	/// The observed intensities by prefecture, forecast area, city and station. Intensities are the
	/// JMA classes "1" to "4", "5-", "5+", "6-", "6+", "7" (and "震度５弱以上未入電", 5 lower or
	/// more but not received); the long-period classes are "1" to "4".
	/// </summary>
	public class IntensityDetail {
		public string? MaxInt { get; set; }
		public string? MaxLgInt { get; set; }
		[XmlElement("Pref")]
		public List<IntensityPref> Prefs { get; } = [];
	}

	public class IntensityPref {
		public string Name { get; set; }
		public string Code { get; set; }
		[XmlElement("Area")]
		public List<IntensityArea> Areas { get; } = [];
	}

	/// <summary>
	/// A forecast area: its stations come by city in most reports, and directly in the long-period
	/// ground motion reports.
	/// </summary>
	public class IntensityArea {
		public string Name { get; set; }
		public string Code { get; set; }
		public string? MaxInt { get; set; }
		public string? MaxLgInt { get; set; }
		[XmlElement("City")]
		public List<IntensityCity> Cities { get; } = [];
		[XmlElement("IntensityStation")]
		public List<IntensityStation> IntensityStations { get; } = [];
	}

	public class IntensityCity {
		public string Name { get; set; }
		public string Code { get; set; }
		[XmlElement("IntensityStation")]
		public List<IntensityStation> IntensityStations { get; } = [];
	}

	public class IntensityStation {
		public string Name { get; set; }
		public string Code { get; set; }
		[XmlElement("Int")]
		public string? Intensity { get; set; }
		public string? LgInt { get; set; }
		/// <summary>
		/// The absolute velocity response spectrum in cm/s of the long-period reports.
		/// </summary>
		public float? Sva { get; set; }
	}
}
