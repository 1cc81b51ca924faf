using System;
using System.Xml.Serialization;

namespace Pellaren.EEW.JMAAtom.Model {
	/// <summary>
	/// The XML namespaces of the JMA disaster prevention information XML (JMA XML).
	/// </summary>
	internal static class Namespaces {
		public const string Report = "http://xml.kishou.go.jp/jmaxml1/";
		public const string InformationBasis = "http://xml.kishou.go.jp/jmaxml1/informationBasis1/";
		public const string ElementBasis = "http://xml.kishou.go.jp/jmaxml1/elementBasis1/";
		public const string Seismology = "http://xml.kishou.go.jp/jmaxml1/body/seismology1/";
		public const string Volcanology = "http://xml.kishou.go.jp/jmaxml1/body/volcanology1/";
	}

	/// <summary>
	/// One JMA XML report (an earthquake, tsunami or volcano report of the eqvol feed): its control
	/// part, its head and its body. The body is a <see cref="Seismology.Body"/> or a
	/// <see cref="Volcanology.Body"/> by its namespace, and null for any other kind.
	/// </summary>
	[XmlRoot("Report", Namespace = Namespaces.Report)]
	public class JMAReport {
		public Control Control { get; set; }
		[XmlElement(Namespace = Namespaces.InformationBasis)]
		public Head Head { get; set; }
		[XmlElement("Body", typeof(Seismology.Body), Namespace = Namespaces.Seismology)]
		[XmlElement("Body", typeof(Volcanology.Body), Namespace = Namespaces.Volcanology)]
		public object? Body { get; set; }
	}

	public class Control {
		/// <summary>
		/// The report type, as the feed entry's title gives it (e.g. "震源・震度に関する情報").
		/// </summary>
		public string Title { get; set; }
		/// <summary>
		/// "通常" for real reports; "訓練" (drill) and "試験" (test) otherwise.
		/// </summary>
		public string Status { get; set; }
	}

	public class Head {
		public string Title { get; set; }
		public DateTimeOffset ReportDateTime { get; set; }
		public DateTimeOffset? TargetDateTime { get; set; }
		public string EventID { get; set; }
		/// <summary>
		/// "発表" (issued), "訂正" (corrected) or "取消" (cancelled).
		/// </summary>
		public string InfoType { get; set; }
		/// <summary>
		/// The report's number within its event; some reports leave it empty.
		/// </summary>
		public string? Serial { get; set; }
		public string InfoKind { get; set; }
		public Headline? Headline { get; set; }
	}

	public class Headline {
		public string? Text { get; set; }
	}
}
