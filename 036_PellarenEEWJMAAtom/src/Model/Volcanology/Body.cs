using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pellaren.EEW.JMAAtom.Model.Volcanology {
	/// <summary>
	/// The body of a volcano report: warnings and their volcanoes, and ash-fall forecasts.
	/// </summary>
	public class Body {
		[XmlElement("VolcanoInfo")]
		public List<VolcanoInfo> VolcanoInfo { get; } = [];
		public AshInfos? AshInfos { get; set; }
	}

	/// <summary>
	/// One group of a report's items, e.g. of type "噴火警報・予報（対象火山）" (the volcanoes
	/// warned of).
	/// </summary>
	public class VolcanoInfo {
		[XmlAttribute("type")]
		public string Type { get; set; }
		[XmlElement("Item")]
		public List<VolcanoItem> Items { get; } = [];
	}

	public class VolcanoItem {
		public VolcanoKind Kind { get; set; }
		public VolcanoAreas Areas { get; set; }
	}

	/// <summary>
	/// A warning or phenomenon. Warning codes: 11 to 15 the volcanic alert levels 1 to 5, 21 to 25
	/// the warnings of volcanoes without levels, 31 to 36 those of sea areas; ash-fall codes 71 to
	/// 75 (small, moderate, heavy ash fall, small cinders).
	/// </summary>
	public class VolcanoKind {
		public string Name { get; set; }
		public string? Code { get; set; }
		public VolcanoProperty? Property { get; set; }
	}

	/// <summary>
	/// Where an ash-fall phenomenon is expected: polygons (jmx_eb:Polygon), each a coordinate whose
	/// text lists the vertices.
	/// </summary>
	public class VolcanoProperty {
		[XmlElement("Polygon", Namespace = Namespaces.ElementBasis)]
		public List<Coordinate> Polygons { get; } = [];
	}

	public class VolcanoAreas {
		/// <summary>
		/// "火山名" (volcanoes) or "気象・地震・火山情報／市町村等" (municipalities).
		/// </summary>
		[XmlAttribute("codeType")]
		public string CodeType { get; set; }
		[XmlElement("Area")]
		public List<VolcanoArea> Items { get; } = [];
	}

	/// <summary>
	/// A volcano (or a municipality), with the volcano's position and its crater's.
	/// </summary>
	public class VolcanoArea {
		public string Name { get; set; }
		public string Code { get; set; }
		public Coordinate? Coordinate { get; set; }
		public Coordinate? CraterCoordinate { get; set; }
	}

	/// <summary>
	/// An ash-fall forecast: one entry per period.
	/// </summary>
	public class AshInfos {
		[XmlAttribute("type")]
		public string Type { get; set; }
		[XmlElement("AshInfo")]
		public List<AshInfo> Items { get; } = [];
	}

	public class AshInfo {
		public DateTimeOffset StartTime { get; set; }
		public DateTimeOffset EndTime { get; set; }
		[XmlElement("Item")]
		public List<VolcanoItem> Items { get; } = [];
	}
}
