using System.Xml.Serialization;

namespace Pellaren.EEW.NOAA.Model;

// The elements of a bulletin that carry a value with attributes, e.g.
// <magnitude type="Mww">7.0</magnitude> or <depth unit="miles">6</depth>.

/// <summary>
/// The WMO product header, e.g. WEPA41 or WEAK53.
/// </summary>
public class WMOID {
    [XmlText]
    public string Value { get; set; }
}

/// <summary>
/// How long the bulletin stays in force, in minutes, as text.
/// </summary>
public class validTime {
    [XmlText]
    public string Value { get; set; }
}

public class magnitude {
    [XmlText]
    public float Value { get; set; }

    /// <summary>
    /// The magnitude scale, e.g. "Mww", "mb", "Ml".
    /// </summary>
    [XmlAttribute]
    public string type { get; set; }
}

public class depth {
    /// <summary>
    /// The depth as text, in <see cref="unit"/>.
    /// </summary>
    [XmlText]
    public string Value { get; set; }

    /// <summary>
    /// "miles" or "kilometers".
    /// </summary>
    [XmlAttribute]
    public string unit { get; set; }
}

/// <summary>
/// A threat zone of a segment, named by its location (a country or island group).
/// </summary>
public class zone {
    public string zoneLocation { get; set; }
}

/// <summary>
/// Where a sea-level site is, in the W3C WGS84 geo namespace like the epicentre.
/// </summary>
public class location {
    [XmlElement(Namespace="http://www.w3.org/2003/01/geo/wgs84_pos#")]
    public double lat { get; set; }

    [XmlElement(Namespace="http://www.w3.org/2003/01/geo/wgs84_pos#")]
    public double @long { get; set; }
}

/// <summary>
/// The highest wave observed at a site.
/// </summary>
public class observedPosAmplitude {
    [XmlText]
    public double Value { get; set; }

    /// <summary>
    /// "feet" or "meters".
    /// </summary>
    [XmlAttribute]
    public string unit { get; set; }
}

// Elements the reports and maps do not read: their content is skipped.

public class productData { }
public class actions { }
public class breakPoint { }
public class faultLength { }
public class faultWidth { }
public class strike { }
public class dip { }
public class slip { }
public class rigidity { }
public class seismicMoment { }
public class ruptureVelocity { }
public class slipVelocity { }
public class epicenterLocation { }
public class observedArrivalTime { }
public class observedMaxTime { }
public class predictedMaxTime { }
public class predictedPosAmplitude { }
public class observedNegAmplitude { }
public class predictedNegAmplitude { }
public class observedMaxCurrent { }
public class predictedMaxCurrent { }
public class inundationMap { }
public class currentMap { }
public class observedTimeSeries { }
public class forecastTimeSeries { }
public class tideStation { }
