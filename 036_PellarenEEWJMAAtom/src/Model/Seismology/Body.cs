using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pellaren.EEW.JMAAtom.Model.Seismology {
	/// <summary>
	/// The body of an earthquake or tsunami report.
	/// </summary>
	public class Body {
		public Tsunami? Tsunami { get; set; }
		[XmlElement("Earthquake")]
		public List<Earthquake> Earthquakes { get; } = [];
		public Intensity? Intensity { get; set; }
	}

	public class Earthquake {
		public DateTimeOffset? OriginTime { get; set; }
		public Hypocenter? Hypocenter { get; set; }
		[XmlElement(Namespace = Namespaces.ElementBasis)]
		public Magnitude? Magnitude { get; set; }
	}

	public class Hypocenter {
		public HypocenterArea Area { get; set; }
	}

	/// <summary>
	/// The epicentre's area (e.g. "福島県沖") and its coordinates; a report may give the position
	/// twice, the second of type "震源位置（度分）" in degrees and minutes.
	/// </summary>
	public class HypocenterArea {
		public string Name { get; set; }
		public string Code { get; set; }
		[XmlElement("Coordinate", Namespace = Namespaces.ElementBasis)]
		public List<Coordinate> Coordinates { get; } = [];
	}
}
