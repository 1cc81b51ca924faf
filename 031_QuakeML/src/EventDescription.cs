/*
 * Description text that gives the location when the context names none.
 */
namespace QuakeML;

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public partial class EventDescription
{
    public string text { get; set; }

    public EventDescriptionType type { get; set; }

    /// <summary>
    /// False when the XML lacked a type, leaving type at its default.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool typeSpecified { get; set; }
}
