/*
 * Numeric value for coordinates, depth in metres and magnitudes.
 */
namespace QuakeML;

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public partial class RealQuantity
{
    public double value { get; set; }
}
