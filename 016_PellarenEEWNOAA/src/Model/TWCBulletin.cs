/*
 * Describes one bulletin as an object graph that System.Xml.Serialization reads and writes. The
 * root element has no namespace, and each public property maps to a child element of the same
 * name. Nested types such as segment and preliminarySeismicInformation hold the deeper parts.
 * Every property is a plain get/set pair over a private field, so the class keeps no rules of its
 * own and nothing is checked or converted on assignment. Values that look numeric or time-like,
 * such as bulletinNumber and bulletinIssueTime, stay as text, and parsing is left to whoever reads
 * them.
 */
namespace Pellaren.EEW.NOAA.Model;

/// <summary>
/// AnonymousType=true keeps this type from appearing as a named schema type. IsNullable=false means
/// a null root is not written as an xsi:nil element.
/// </summary>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class TWCBulletin {
    
    /// <summary>
    /// XmlSerializer ignores these private backing fields and works only through the public
    /// properties. The Serializable attribute lets field-based serializers copy them as well.
    /// </summary>
    private string tWCEventIDField;
    
    private WMOID wMOIDField;
    
    private string wMOCenterIDField;
    
    private string wMODateTimeGroupField;
    
    private string aWIPSIDField;
    
    private string bulletinNumberField;
    
    private string bulletinNameField;
    
    private string issuingCenterField;
    
    private string bulletinIssueTimeField;
    
    private string bulletinIssueTimeStringField;
    
    private string messageUpdatesField;
    
    private string pTWCPreHeadlineField;
    
    private segment[] bulletinAreasField;
    
    private productData productDataField;
    
    private preliminarySeismicInformation preliminarySeismicInformationField;
    
    private actions actionsField;
    
    private validTime validTimeField;
    
    private string tsunamiBulletinBodyField;
    
    private string tsunamiBulletinShortField;
    
    public string TWCEventID {
        get {
            return this.tWCEventIDField;
        }
        set {
            this.tWCEventIDField = value;
        }
    }
    
    public WMOID WMOID {
        get {
            return this.wMOIDField;
        }
        set {
            this.wMOIDField = value;
        }
    }
    
    /// <summary>
    /// DataType NCName only declares the schema type. The CLR value is still any string, and the
    /// setter does not check the name rule when the property is set from code.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="NCName")]
    public string WMOCenterID {
        get {
            return this.wMOCenterIDField;
        }
        set {
            this.wMOCenterIDField = value;
        }
    }
    
    public string WMODateTimeGroup {
        get {
            return this.wMODateTimeGroupField;
        }
        set {
            this.wMODateTimeGroupField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="NCName")]
    public string AWIPSID {
        get {
            return this.aWIPSIDField;
        }
        set {
            this.aWIPSIDField = value;
        }
    }
    
    /// <summary>
    /// Declared as xs:integer but held as a string, so any caller that needs the number must parse
    /// it.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string bulletinNumber {
        get {
            return this.bulletinNumberField;
        }
        set {
            this.bulletinNumberField = value;
        }
    }
    
    public string bulletinName {
        get {
            return this.bulletinNameField;
        }
        set {
            this.bulletinNameField = value;
        }
    }
    
    public string issuingCenter {
        get {
            return this.issuingCenterField;
        }
        set {
            this.issuingCenterField = value;
        }
    }
    
    /// <summary>
    /// The issue time is held as a single whitespace-free NMTOKEN string. bulletinIssueTimeString
    /// is a separate text form, and nothing here keeps the two in step.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="NMTOKEN")]
    public string bulletinIssueTime {
        get {
            return this.bulletinIssueTimeField;
        }
        set {
            this.bulletinIssueTimeField = value;
        }
    }
    
    public string bulletinIssueTimeString {
        get {
            return this.bulletinIssueTimeStringField;
        }
        set {
            this.bulletinIssueTimeStringField = value;
        }
    }
    
    public string messageUpdates {
        get {
            return this.messageUpdatesField;
        }
        set {
            this.messageUpdatesField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="NCName")]
    public string PTWCPreHeadline {
        get {
            return this.pTWCPreHeadlineField;
        }
        set {
            this.pTWCPreHeadlineField = value;
        }
    }
    
    /// <summary>
    /// Serialized as a bulletinAreas wrapper element with one segment child per array entry.
    /// IsNullable=false means null entries are not written as nil elements.
    /// </summary>
    [System.Xml.Serialization.XmlArrayItemAttribute("segment", IsNullable=false)]
    public segment[] bulletinAreas {
        get {
            return this.bulletinAreasField;
        }
        set {
            this.bulletinAreasField = value;
        }
    }
    
    public productData productData {
        get {
            return this.productDataField;
        }
        set {
            this.productDataField = value;
        }
    }
    
    public preliminarySeismicInformation preliminarySeismicInformation {
        get {
            return this.preliminarySeismicInformationField;
        }
        set {
            this.preliminarySeismicInformationField = value;
        }
    }
    
    public actions actions {
        get {
            return this.actionsField;
        }
        set {
            this.actionsField = value;
        }
    }
    
    public validTime validTime {
        get {
            return this.validTimeField;
        }
        set {
            this.validTimeField = value;
        }
    }
    
    public string tsunamiBulletinBody {
        get {
            return this.tsunamiBulletinBodyField;
        }
        set {
            this.tsunamiBulletinBodyField = value;
        }
    }
    
    public string tsunamiBulletinShort {
        get {
            return this.tsunamiBulletinShortField;
        }
        set {
            this.tsunamiBulletinShortField = value;
        }
    }
}
