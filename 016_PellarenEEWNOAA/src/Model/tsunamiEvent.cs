namespace Pellaren.EEW.NOAA.Model;

/// <summary>
/// XML-serializer model of a tsunami event document ("{centre}TEX.xml"): the bulletin and the
/// sea-level sites it reports on. Property names are the element names.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class tsunamiEvent {

    public TWCBulletin TWCBulletin { get; set; }

    /// <summary>
    /// Read from a wrapper element whose children are named "site".
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("site", IsNullable=false)]
    public site[] tsunamiInformation { get; set; }
}
