using System.IO;
using System.Text;

namespace Pellaren.EEW.FERegion.Resources {
	/// <summary>
	/// The Flinn-Engdahl tables embedded beside this file, made by make_fe_regions.py.
	/// </summary>
	internal static class FERegionLookupData {
		private const string Prefix = "Pellaren.EEW.FERegion.Resources.";

		/// <summary>
		/// 360 x 180 little-endian UInt16 region numbers: for each longitude cell -180..179, the
		/// latitude cells -90..89.
		/// </summary>
		public static byte[] Data {
			get {
				using var stream = Open("fe_regions.bin");
				using var ms = new MemoryStream();
				stream.CopyTo(ms);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// "regionNumber&lt;TAB&gt;macroregionKey" lines.
		/// </summary>
		public static string Macroregions {
			get {
				using var reader = new StreamReader(Open("macroregions.txt"), Encoding.UTF8);
				return reader.ReadToEnd();
			}
		}

		private static Stream Open(string name) =>
			typeof(FERegionLookupData).Assembly.GetManifestResourceStream(Prefix + name)
			?? throw new FileNotFoundException($"Embedded resource \"{Prefix + name}\" is missing.");
	}
}
