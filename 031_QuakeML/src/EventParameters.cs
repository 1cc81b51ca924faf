/*
 * Holds a QuakeML document's events; each repeated event element becomes one array entry.
 */
namespace QuakeML;

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public partial class EventParameters
{
    [System.Xml.Serialization.XmlElementAttribute("event")]
    public Event[] @event { get; set; }
}
