using System.Globalization;
using System.Resources;

namespace Pellaren.EEW.BMKGOpenData.Map.Resources {
	/// <summary>
	/// Indonesia's regency (level 2) outlines as GeoJSON, the label points of regencies and
	/// districts (level 3) by name, and other spellings of names; each a UTF-8 JSON file.
	/// </summary>
	internal class IndonesiaAdminBounds {
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager {
			get {
				if (resourceMan is null) {
					resourceMan = new ResourceManager("Pellaren.EEW.BMKGOpenData.Map.Resources.IndonesiaAdminBounds", typeof(IndonesiaAdminBounds).Assembly);
				}
				return resourceMan;
			}
		}

		internal static byte[] Level2 => (byte[])ResourceManager.GetObject("Level2", resourceCulture);
		internal static byte[] Level2Center => (byte[])ResourceManager.GetObject("Level2Center", resourceCulture);
		internal static byte[] Level3Center => (byte[])ResourceManager.GetObject("Level3Center", resourceCulture);
		internal static byte[] Alias => (byte[])ResourceManager.GetObject("Alias", resourceCulture);
	}
}
