/*
 * Models one area block of a bulletin for XML binding: headline, category, break point, affected
 * zones, a zone code string, an event code, the region and recommended actions, plus an id
 * attribute. All members are plain pass-through properties, so the class checks nothing. Links
 * between fields, such as the zone list and the zone code string, are not kept in step here.
 */
namespace Pellaren.EEW.NOAA.Model;

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class segment {
    
    private string headlineField;
    
    private string segmentCategoryField;
    
    private breakPoint breakPointField;
    
    private zone[] zoneField;
    
    private string nWSPublicZonesField;
    
    private string vTECCodeField;
    
    private string regionNameField;
    
    private string recommendedActionsField;
    
    private string productDefinitionField;
    
    private string idField;
    
    public string headline {
        get {
            return this.headlineField;
        }
        set {
            this.headlineField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="NCName")]
    public string segmentCategory {
        get {
            return this.segmentCategoryField;
        }
        set {
            this.segmentCategoryField = value;
        }
    }
    
    public breakPoint breakPoint {
        get {
            return this.breakPointField;
        }
        set {
            this.breakPointField = value;
        }
    }
    
    /// <summary>
    /// Each zone element sits directly under segment, without a wrapping element. When there are no
    /// zone elements, the array stays null.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("zone")]
    public zone[] zone {
        get {
            return this.zoneField;
        }
        set {
            this.zoneField = value;
        }
    }
    
    /// <summary>
    /// Kept as one raw string. No splitting into separate zone codes happens in this class.
    /// </summary>
    public string NWSPublicZones {
        get {
            return this.nWSPublicZonesField;
        }
        set {
            this.nWSPublicZonesField = value;
        }
    }
    
    public string VTECCode {
        get {
            return this.vTECCodeField;
        }
        set {
            this.vTECCodeField = value;
        }
    }
    
    public string regionName {
        get {
            return this.regionNameField;
        }
        set {
            this.regionNameField = value;
        }
    }
    
    public string recommendedActions {
        get {
            return this.recommendedActionsField;
        }
        set {
            this.recommendedActionsField = value;
        }
    }
    
    public string productDefinition {
        get {
            return this.productDefinitionField;
        }
        set {
            this.productDefinitionField = value;
        }
    }
    
    /// <summary>
    /// Bound to the id attribute of the segment element. It is typed xs:integer in the schema but
    /// stored as text, so callers parse it themselves.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
}
