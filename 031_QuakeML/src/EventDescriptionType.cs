namespace QuakeML;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public enum EventDescriptionType
{
    [System.Xml.Serialization.XmlEnumAttribute("felt report")]
    feltreport,

    [System.Xml.Serialization.XmlEnumAttribute("Flinn-Engdahl region")]
    FlinnEngdahlregion,

    [System.Xml.Serialization.XmlEnumAttribute("local time")]
    localtime,

    [System.Xml.Serialization.XmlEnumAttribute("tectonic summary")]
    tectonicsummary,

    [System.Xml.Serialization.XmlEnumAttribute("nearest cities")]
    nearestcities,

    [System.Xml.Serialization.XmlEnumAttribute("earthquake name")]
    earthquakename,

    [System.Xml.Serialization.XmlEnumAttribute("region name")]
    regionname,
}
