namespace QuakeML;

/// <summary>
/// A magnitude and its type as written by the agency, such as "mww" or "mb".
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public partial class Magnitude
{
    public RealQuantity mag { get; set; }

    public string type { get; set; }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string publicID { get; set; }
}
