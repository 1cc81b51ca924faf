namespace QuakeML;

/// <summary>
/// Where and when an event began. The depth is in metres.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public partial class Origin
{
    public TimeQuantity time { get; set; }

    public RealQuantity longitude { get; set; }

    public RealQuantity latitude { get; set; }

    public RealQuantity depth { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string publicID { get; set; }
}
