using System.Xml.Serialization;

namespace Pellaren.EEW.JMAAtom.Model {
	/// <summary>
	/// A magnitude (jmx_eb:Magnitude); NaN when it is unknown, with the description "Ｍ不明".
	/// </summary>
	public class Magnitude {
		/// <summary>
		/// "Mj" (JMA magnitude) or "Mw" (moment magnitude).
		/// </summary>
		[XmlAttribute("type")]
		public string? Type { get; set; }
		[XmlAttribute("description")]
		public string? Description { get; set; }
		[XmlText]
		public float Value { get; set; }
	}

	/// <summary>
	/// A tsunami height in metres (jmx_eb:TsunamiHeight), e.g. the description "１０ｍ超" (over
	/// 10 m) with the value 10, or "０．５ｍ　上昇中" with the condition "上昇中" (rising).
	/// </summary>
	public class TsunamiHeight {
		[XmlAttribute("condition")]
		public string? Condition { get; set; }
		[XmlAttribute("description")]
		public string? Description { get; set; }
		[XmlText]
		public float Value { get; set; }
	}
}
