namespace QuakeML;

/// <summary>
/// A seismic event with its origins and magnitudes. Attributes of other namespaces (such as the
/// ANSS catalog's event id) are kept in <see cref="AnyAttr"/>.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public partial class Event
{
    [System.Xml.Serialization.XmlElementAttribute("description")]
    public EventDescription[] description { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("magnitude")]
    public Magnitude[] magnitude { get; set; }

    [System.Xml.Serialization.XmlElementAttribute("origin")]
    public Origin[] origin { get; set; }

    public string preferredOriginID { get; set; }

    public string preferredMagnitudeID { get; set; }

    public CreationInfo creationInfo { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string publicID { get; set; }

    [System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public System.Xml.XmlAttribute[] AnyAttr { get; set; }
}
