/*
 * Holds the preliminary earthquake parameters attached to a bulletin as an XML-bound object:
 * origin time and zone, depth, epicenter coordinates, place names and fault geometry. Each
 * property is a bare get/set over a private field, so the serializer fills whatever elements the
 * input contains and leaves the rest at their defaults. Reference-typed parts such as magnitude
 * and depth stay null when their element is missing, while the two coordinates, being double, fall
 * back to 0.
 */
namespace Pellaren.EEW.NOAA.Model;

[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class preliminarySeismicInformation {
    
    private magnitude magnitudeField;
    
    private string originTimeField;
    
    private string[] itemsField;
    
    private depth depthField;
    
    /// <summary>
    /// lat and long are doubles, so an absent coordinate reads as 0 and cannot be told apart from a
    /// real zero latitude or longitude.
    /// </summary>
    private double latField;
    
    private double longField;
    
    private string[] locationNameField;
    
    private faultLength faultLengthField;
    
    private faultWidth faultWidthField;
    
    private strike strikeField;
    
    private dip dipField;
    
    private slip slipField;
    
    private rigidity rigidityField;
    
    private seismicMoment seismicMomentField;
    
    private ruptureVelocity ruptureVelocityField;
    
    private slipVelocity slipVelocityField;
    
    private epicenterLocation epicenterLocationField;
    
    public magnitude magnitude {
        get {
            return this.magnitudeField;
        }
        set {
            this.magnitudeField = value;
        }
    }
    
    /// <summary>
    /// The origin time stays as one NMTOKEN text token. No time parsing happens here.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="NMTOKEN")]
    public string originTime {
        get {
            return this.originTimeField;
        }
        set {
            this.originTimeField = value;
        }
    }
    
    /// <summary>
    /// Although named Items, this binds to the originTimeZone element. Each repeated originTimeZone
    /// element adds one entry, with no wrapper element around them.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("originTimeZone", DataType="NCName")]
    public string[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
        }
    }
    
    public depth depth {
        get {
            return this.depthField;
        }
        set {
            this.depthField = value;
        }
    }
    
    /// <summary>
    /// These two elements sit in the W3C WGS84 position namespace rather than the empty namespace
    /// used by the rest. Input must qualify them with that namespace, or the serializer treats them
    /// as unknown and leaves the value at 0.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2003/01/geo/wgs84_pos#")]
    public double lat {
        get {
            return this.latField;
        }
        set {
            this.latField = value;
        }
    }
    
    /// <summary>
    /// The @ prefix lets the C# keyword serve as the identifier. The XML element name is plain
    /// long.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2003/01/geo/wgs84_pos#")]
    public double @long {
        get {
            return this.longField;
        }
        set {
            this.longField = value;
        }
    }
    
    /// <summary>
    /// Each repeated locationName element becomes one array entry, with no wrapper element, so a
    /// single name still yields a one-element array.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("locationName")]
    public string[] locationName {
        get {
            return this.locationNameField;
        }
        set {
            this.locationNameField = value;
        }
    }
    
    public faultLength faultLength {
        get {
            return this.faultLengthField;
        }
        set {
            this.faultLengthField = value;
        }
    }
    
    public faultWidth faultWidth {
        get {
            return this.faultWidthField;
        }
        set {
            this.faultWidthField = value;
        }
    }
    
    public strike strike {
        get {
            return this.strikeField;
        }
        set {
            this.strikeField = value;
        }
    }
    
    public dip dip {
        get {
            return this.dipField;
        }
        set {
            this.dipField = value;
        }
    }
    
    public slip slip {
        get {
            return this.slipField;
        }
        set {
            this.slipField = value;
        }
    }
    
    public rigidity rigidity {
        get {
            return this.rigidityField;
        }
        set {
            this.rigidityField = value;
        }
    }
    
    public seismicMoment seismicMoment {
        get {
            return this.seismicMomentField;
        }
        set {
            this.seismicMomentField = value;
        }
    }
    
    public ruptureVelocity ruptureVelocity {
        get {
            return this.ruptureVelocityField;
        }
        set {
            this.ruptureVelocityField = value;
        }
    }
    
    public slipVelocity slipVelocity {
        get {
            return this.slipVelocityField;
        }
        set {
            this.slipVelocityField = value;
        }
    }
    
    public epicenterLocation epicenterLocation {
        get {
            return this.epicenterLocationField;
        }
        set {
            this.epicenterLocationField = value;
        }
    }
}
