namespace QuakeML;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public enum OriginDepthType
{
    [System.Xml.Serialization.XmlEnumAttribute("from location")]
    fromlocation,

    [System.Xml.Serialization.XmlEnumAttribute("from moment tensor inversion")]
    frommomenttensorinversion,

    [System.Xml.Serialization.XmlEnumAttribute("from modeling of broad-band P waveforms")]
    frommodelingofbroadbandPwaveforms,

    [System.Xml.Serialization.XmlEnumAttribute("constrained by depth phases")]
    constrainedbydepthphases,

    [System.Xml.Serialization.XmlEnumAttribute("constrained by direct phases")]
    constrainedbydirectphases,

    [System.Xml.Serialization.XmlEnumAttribute("constrained by depth and direct phases")]
    constrainedbydepthanddirectphases,

    [System.Xml.Serialization.XmlEnumAttribute("operator assigned")]
    operatorassigned,

    other,
}
