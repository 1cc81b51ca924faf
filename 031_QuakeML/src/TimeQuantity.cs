namespace QuakeML;

/// <summary>
/// A point in time; QuakeML times are UTC.
/// </summary>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public partial class TimeQuantity
{
    public System.DateTime value { get; set; }
}
