namespace QuakeML;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public enum SourceTimeFunctionType
{
    [System.Xml.Serialization.XmlEnumAttribute("box car")]
    boxcar,

    triangle,

    trapezoid,

    unknown,
}
