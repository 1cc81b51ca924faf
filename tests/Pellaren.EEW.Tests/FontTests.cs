using Pellaren.Common.Font;
using Xunit;

namespace Pellaren.EEW.Tests;

/// <summary>
/// The scan of the device's font folder that the app picks each language's typeface from.
/// </summary>
public class FontTests {
	private sealed class FontFolder : FontManager {
		public static IEnumerable<Typeface> Scan(string dir) => ScanDirectoryForTypefaces(dir);
	}

	[Fact]
	public void TheScanReadsEachFontsNamesAndSkipsAFileThatIsNoFont() {
		var dir = Directory.CreateTempSubdirectory().FullName;
		File.Copy("/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf", Path.Combine(dir, "DejaVuSans-Bold.ttf"));
		File.WriteAllText(Path.Combine(dir, "NotAFont.ttf"), "This file is no font.");

		var typeface = Assert.Single(FontFolder.Scan(dir));

		Assert.Equal(("DejaVu Sans", "Bold", "DejaVu Sans Bold"), (typeface.FamilyName, typeface.SubfamilyName, typeface.FullName));
		Directory.Delete(dir, true);
	}
}
