namespace QuakeML;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://quakeml.org/xmlns/bed/1.2")]
public enum EventType
{
    [System.Xml.Serialization.XmlEnumAttribute("not existing")]
    notexisting,

    [System.Xml.Serialization.XmlEnumAttribute("not reported")]
    notreported,

    earthquake,

    [System.Xml.Serialization.XmlEnumAttribute("anthropogenic event")]
    anthropogenicevent,

    collapse,

    [System.Xml.Serialization.XmlEnumAttribute("cavity collapse")]
    cavitycollapse,

    [System.Xml.Serialization.XmlEnumAttribute("mine collapse")]
    minecollapse,

    [System.Xml.Serialization.XmlEnumAttribute("building collapse")]
    buildingcollapse,

    explosion,

    [System.Xml.Serialization.XmlEnumAttribute("accidental explosion")]
    accidentalexplosion,

    [System.Xml.Serialization.XmlEnumAttribute("chemical explosion")]
    chemicalexplosion,

    [System.Xml.Serialization.XmlEnumAttribute("controlled explosion")]
    controlledexplosion,

    [System.Xml.Serialization.XmlEnumAttribute("experimental explosion")]
    experimentalexplosion,

    [System.Xml.Serialization.XmlEnumAttribute("industrial explosion")]
    industrialexplosion,

    [System.Xml.Serialization.XmlEnumAttribute("mining explosion")]
    miningexplosion,

    [System.Xml.Serialization.XmlEnumAttribute("quarry blast")]
    quarryblast,

    [System.Xml.Serialization.XmlEnumAttribute("road cut")]
    roadcut,

    [System.Xml.Serialization.XmlEnumAttribute("blasting levee")]
    blastinglevee,

    [System.Xml.Serialization.XmlEnumAttribute("nuclear explosion")]
    nuclearexplosion,

    [System.Xml.Serialization.XmlEnumAttribute("induced or triggered event")]
    inducedortriggeredevent,

    [System.Xml.Serialization.XmlEnumAttribute("rock burst")]
    rockburst,

    [System.Xml.Serialization.XmlEnumAttribute("reservoir loading")]
    reservoirloading,

    [System.Xml.Serialization.XmlEnumAttribute("fluid injection")]
    fluidinjection,

    [System.Xml.Serialization.XmlEnumAttribute("fluid extraction")]
    fluidextraction,

    crash,

    [System.Xml.Serialization.XmlEnumAttribute("plane crash")]
    planecrash,

    [System.Xml.Serialization.XmlEnumAttribute("train crash")]
    traincrash,

    [System.Xml.Serialization.XmlEnumAttribute("boat crash")]
    boatcrash,

    [System.Xml.Serialization.XmlEnumAttribute("other event")]
    otherevent,

    [System.Xml.Serialization.XmlEnumAttribute("atmospheric event")]
    atmosphericevent,

    [System.Xml.Serialization.XmlEnumAttribute("sonic boom")]
    sonicboom,

    [System.Xml.Serialization.XmlEnumAttribute("sonic blast")]
    sonicblast,

    [System.Xml.Serialization.XmlEnumAttribute("acoustic noise")]
    acousticnoise,

    thunder,

    avalanche,

    [System.Xml.Serialization.XmlEnumAttribute("snow avalanche")]
    snowavalanche,

    [System.Xml.Serialization.XmlEnumAttribute("debris avalanche")]
    debrisavalanche,

    [System.Xml.Serialization.XmlEnumAttribute("hydroacoustic event")]
    hydroacousticevent,

    [System.Xml.Serialization.XmlEnumAttribute("ice quake")]
    icequake,

    slide,

    landslide,

    rockslide,

    meteorite,

    [System.Xml.Serialization.XmlEnumAttribute("volcanic eruption")]
    volcaniceruption,
}
