/*
 * Holds one site element of an XML document as plain state for XmlSerializer. Each public property
 * maps to a child element of the same name, except id, which is read from and written to an
 * attribute. Deserialization fills the private fields through the setters, and serialization reads
 * them back through the getters, with no checks or conversions in between. Most values are nested
 * model types, while predictedArrivalTime and id are kept as raw text. The root attribute gives an
 * empty namespace, so the root must be a site element in no namespace.
 */
using System.Xml.Serialization;

namespace Pellaren.EEW.NOAA.Model {
/// <remarks/>
[System.SerializableAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class site {
    /// <summary>
    /// Backing field for the location element. Like the other element fields here, it stays null
    /// when the element is absent from the input, and a null value is left out when writing.
    /// </summary>
    private location locationField;

    private observedArrivalTime observedArrivalTimeField;

    private observedMaxTime observedMaxTimeField;

    /// <summary>
    /// Unlike its neighbours, the predicted arrival time is held as a string, not a nested type.
    /// The NMTOKEN data type on its property marks the text as a single name token.
    /// </summary>
    private string predictedArrivalTimeField;

    private predictedMaxTime predictedMaxTimeField;

    private observedPosAmplitude observedPosAmplitudeField;

    private predictedPosAmplitude predictedPosAmplitudeField;

    private observedNegAmplitude observedNegAmplitudeField;

    private predictedNegAmplitude predictedNegAmplitudeField;

    private observedMaxCurrent observedMaxCurrentField;

    private predictedMaxCurrent predictedMaxCurrentField;

    private inundationMap inundationMapField;

    private currentMap currentMapField;

    private observedTimeSeries observedTimeSeriesField;

    private forecastTimeSeries forecastTimeSeriesField;

    private tideStation tideStationField;

    /// <summary>
    /// Backing field for the id attribute. It is held as a string because the xsd integer type is
    /// unbounded, so a value of any length survives a round trip without being parsed into a
    /// fixed-size number.
    /// </summary>
    private string idField;

    /// <remarks/>
    public location location{
        // The getters and setters here only hand the field back and forth, so a caller that
        // changes a nested object obtained from a getter changes this site as well.
        get {
            return this.locationField;
        }
        set {
            this.locationField = value;
        }
    }

    /// <remarks/>
    public observedArrivalTime observedArrivalTime {
        get {
            return this.observedArrivalTimeField;
        }
        set {
            this.observedArrivalTimeField = value;
        }
    }

    /// <remarks/>
    public observedMaxTime observedMaxTime {
        get {
            return this.observedMaxTimeField;
        }
        set {
            this.observedMaxTimeField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="NMTOKEN")]
    public string predictedArrivalTime {
        get {
            return this.predictedArrivalTimeField;
        }
        set {
            this.predictedArrivalTimeField = value;
        }
    }

    /// <remarks/>
    public predictedMaxTime predictedMaxTime {
        get {
            return this.predictedMaxTimeField;
        }
        set {
            this.predictedMaxTimeField = value;
        }
    }

    /// <remarks/>
    public observedPosAmplitude observedPosAmplitude {
        get {
            return this.observedPosAmplitudeField;
        }
        set {
            this.observedPosAmplitudeField = value;
        }
    }

    /// <remarks/>
    public predictedPosAmplitude predictedPosAmplitude {
        get {
            return this.predictedPosAmplitudeField;
        }
        set {
            this.predictedPosAmplitudeField = value;
        }
    }

    /// <remarks/>
    public observedNegAmplitude observedNegAmplitude {
        get {
            return this.observedNegAmplitudeField;
        }
        set {
            this.observedNegAmplitudeField = value;
        }
    }

    /// <remarks/>
    public predictedNegAmplitude predictedNegAmplitude {
        get {
            return this.predictedNegAmplitudeField;
        }
        set {
            this.predictedNegAmplitudeField = value;
        }
    }

    /// <remarks/>
    public observedMaxCurrent observedMaxCurrent {
        // Observed and predicted values for times, amplitudes and currents use separate types and
        // separate fields, so either side of a pair can be present while the other is null.
        get {
            return this.observedMaxCurrentField;
        }
        set {
            this.observedMaxCurrentField = value;
        }
    }

    /// <remarks/>
    public predictedMaxCurrent predictedMaxCurrent {
        get {
            return this.predictedMaxCurrentField;
        }
        set {
            this.predictedMaxCurrentField = value;
        }
    }

    /// <remarks/>
    public inundationMap inundationMap {
        get {
            return this.inundationMapField;
        }
        set {
            this.inundationMapField = value;
        }
    }

    /// <remarks/>
    public currentMap currentMap {
        get {
            return this.currentMapField;
        }
        set {
            this.currentMapField = value;
        }
    }

    /// <remarks/>
    public observedTimeSeries observedTimeSeries {
        get {
            return this.observedTimeSeriesField;
        }
        set {
            this.observedTimeSeriesField = value;
        }
    }

    /// <remarks/>
    public forecastTimeSeries forecastTimeSeries {
        get {
            return this.forecastTimeSeriesField;
        }
        set {
            this.forecastTimeSeriesField = value;
        }
    }

    /// <remarks/>
    public tideStation tideStation {
        get {
            return this.tideStationField;
        }
        set {
            this.tideStationField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
    public string id {
        // The setter accepts any string and nothing checks that it holds digits. A caller must
        // keep the value a valid integer for the written document to match its declared type.
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
}

}
