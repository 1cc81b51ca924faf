/*
 * Serves two embedded byte-array resources through a ResourceManager that is created on first
 * access and then reused.
 */
namespace Pellaren.EEW.CWAOpenData.Map.Resources {
    internal class CWATsunamiAreas {
        private static System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Never assigned here, so it stays null and lookups fall back to the current UI culture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if ((object)resourceMan == null) {
                    resourceMan = new System.Resources.ResourceManager("Pellaren.EEW.CWAOpenData.Map.Resources.CWATsunamiAreas", typeof(CWATsunamiAreas).Assembly);
                }
                return resourceMan;
            }
        }
        internal static byte[] GISData {
            get {
                // A missing resource yields null, while a non-byte-array value throws
                // InvalidCastException.
                return (byte[])ResourceManager.GetObject("GISData", resourceCulture);
            }
        }
        internal static byte[] GISDataOutline {
            get {
                return (byte[])ResourceManager.GetObject("GISDataOutline", resourceCulture);
            }
        }
    }
}
