using System.Globalization;
using System.Resources;

namespace Pellaren.EEW.Core.Resources {
	internal class WaveTable {
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager {
			get {
				if (resourceMan is null) {
					resourceMan = new ResourceManager("Pellaren.EEW.Core.Resources.WaveTable", typeof(WaveTable).Assembly);
				}
				return resourceMan;
			}
		}

		internal static byte[] wave_table => (byte[])ResourceManager.GetObject("wave_table", resourceCulture);
	}
}
