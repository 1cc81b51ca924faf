/*
 * Defines shared length units by applying IEC binary prefixes to the metre, and matching speed
 * units by dividing each length by the second.
 */
using Pellaren.Measure;

namespace Pellaren.EEW.Support
{
    public static class MeasureUnits
    {
        static readonly Unit primaryLength = Units.Metre.WithPrefix(IECPrefix.Kibi);
        static readonly Unit secondaryLength = Units.Metre.WithPrefix(IECPrefix.Mebi);
        public static Unit PrimaryLength => primaryLength;
        public static Unit SecondaryLength => secondaryLength;
        /// <summary>
        /// These rely on primaryLength and secondaryLength being set first, which holds because
        /// static fields initialise in textual order.
        /// </summary>
        static readonly Unit primarySpeed = PrimaryLength / Units.Second;
        static readonly Unit secondarySpeed = SecondaryLength / Units.Second;
        public static Unit PrimarySpeed => primarySpeed;
        public static Unit SecondarySpeed => secondarySpeed;
    }
}
