namespace QuakeML;

/// <summary>
/// A QuakeML document: its root element, in the QuakeML namespace, holds the event parameters,
/// which are in the BED namespace.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://quakeml.org/xmlns/quakeml/1.2")]
[System.Xml.Serialization.XmlRootAttribute("quakeml", Namespace="http://quakeml.org/xmlns/quakeml/1.2", IsNullable=false)]
public partial class Quakeml
{
    [System.Xml.Serialization.XmlElementAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
    public EventParameters eventParameters { get; set; }
}
