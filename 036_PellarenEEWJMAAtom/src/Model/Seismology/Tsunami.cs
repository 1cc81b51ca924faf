using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pellaren.EEW.JMAAtom.Model.Seismology {
	public class Tsunami {
		public TsunamiDetail? Forecast { get; set; }
		public TsunamiDetail? Observation { get; set; }
	}

	public class TsunamiDetail {
		[XmlElement("Item")]
		public List<TsunamiItem> Items { get; } = [];
	}

	/// <summary>
	/// One tsunami forecast area: its category (kind codes 52, 53 major tsunami warning, 51 tsunami
	/// warning, 62 tsunami advisory, 71 to 73 tsunami forecast; 50, 60 and 00 lifted or none), the
	/// expected height and its stations.
	/// </summary>
	public class TsunamiItem {
		public TsunamiArea Area { get; set; }
		public TsunamiCategory? Category { get; set; }
		public MaxHeight? MaxHeight { get; set; }
		[XmlElement("Station")]
		public List<TsunamiStation> Stations { get; } = [];
	}

	public class TsunamiArea {
		public string Name { get; set; }
		public string Code { get; set; }
	}

	public class TsunamiCategory {
		public TsunamiKind Kind { get; set; }
	}

	public class TsunamiKind {
		public string Name { get; set; }
		public string Code { get; set; }
	}

	public class TsunamiStation {
		public string Name { get; set; }
		public string Code { get; set; }
		public MaxHeight? MaxHeight { get; set; }
	}

	/// <summary>
	/// The highest wave, expected or observed. An observation with no height has a condition
	/// instead: "微弱" (weak), "観測中" (observing), "欠測" (missing) or "重要" (important),
	/// several of them separated by full-width spaces.
	/// </summary>
	public class MaxHeight {
		public string? Condition { get; set; }
		[XmlElement(Namespace = Namespaces.ElementBasis)]
		public TsunamiHeight? TsunamiHeight { get; set; }
	}
}
