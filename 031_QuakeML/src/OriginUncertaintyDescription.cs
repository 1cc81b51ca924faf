namespace QuakeML;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public enum OriginUncertaintyDescription
{
    [System.Xml.Serialization.XmlEnumAttribute("horizontal uncertainty")]
    horizontaluncertainty,

    [System.Xml.Serialization.XmlEnumAttribute("uncertainty ellipse")]
    uncertaintyellipse,

    [System.Xml.Serialization.XmlEnumAttribute("confidence ellipsoid")]
    confidenceellipsoid,
}
