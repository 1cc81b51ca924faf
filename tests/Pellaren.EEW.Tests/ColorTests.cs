/*
 * Checks the default severity scheme and the colour schemes built on it. Severity is a float, with
 * -1 for an unknown property type, and a property type without its own rule takes its parent's.
 * Colour schemes turn severity into colours through a severity colour mapping, and text colour
 * depends on how light the background is.
 */
using Pellaren.EEW.Colors;
using Pellaren.EEW.Core.Colors;
using Pellaren.EEW.Report;
using Xunit;

namespace Pellaren.EEW.Tests;

public class ColorTests {
	private static readonly DefaultSeverityScheme Scheme = DefaultSeverityScheme.Instance;

	[Fact]
	public void SeverityOfPropertyTypesFollowsTheirParents() {
		// "5+" on the JMA scale gives 1.0625; the surface-wave magnitude resolves through its
		// parent Magnitude, so it matches FromMagnitude.
		Assert.Equal(1.0625f, Scheme.From("Intensity:JMA", "5+"));
		Assert.Equal(DefaultSeverityScheme.FromMagnitude(5), Scheme.From(ReportViewModelPropertyType.Magnitude_SurfaceWave, 5f));
		Assert.Equal(-1f, Scheme.From("Unknown:Thing", 5f));
		Assert.Equal("Magnitude", ReportViewModelPropertyType.Magnitude_Moment.Parent!.Name);
	}

	[Fact]
	public void TheFirstKnownPropertyDecidesUnlessAnOverrideRuleCombines() {
		// The unknown first pair is skipped, Magnitude 6 decides, and the depth after it is not
		// used.
		Assert.Equal(DefaultSeverityScheme.FromMagnitude(6), Scheme.From([("Unknown", 1f), ("Magnitude", 6f), ("HypocenterDepth", 10f)]));
		var pga = DefaultSeverityScheme.FromCWASISPGA(70);
		var pgv = DefaultSeverityScheme.FromCWASISPGV(5);
		// For CWASIS PGA and PGV together, each severity is clamped to 0.875–1 and the two are
		// averaged.
		Assert.Equal((Math.Clamp(pga, .875f, 1) + Math.Clamp(pgv, .875f, 1)) / 2, Scheme.From([("PGA:CWASIS", 70f), ("PGV:CWASIS", 5f)]));
	}

	[Fact]
	public void SeverityBasedColorsComeFromTheMappingOfTheSeverity() {
		var mapping = DefaultSeverityColorMapping.Instance;
		IColorScheme colors = new SeverityBasedColorScheme(Scheme, mapping);

		Assert.Equal(mapping.From(1.0625f).ToSrgb(), colors.From("Intensity:JMA", "5+").ToSrgb());
		Assert.Equal(mapping.From(0.9f).ToSrgb(), ((ISeverityColorMapping)colors).From(0.9f).ToSrgb());
		// Given a black fallback, the wrapper still returns the wrapped scheme's colour for a
		// property that scheme knows.
		Assert.Equal(colors.From("Magnitude", 6f).ToSrgb(), new WrappedColorScheme(colors).From("Magnitude", 6f, new SrgbColor(0, 0, 0)).ToSrgb());
		// The SREV scheme's own tsunami height bands are opaque.
		Assert.Equal(System.Drawing.Color.FromArgb(0xF1, 0xDE, 0x2F), new SREVColorScheme().From("TsunamiHeight", 0.5f).ToSrgb());
	}

	[Fact]
	public void TextIsDarkOnLightColorsAndLightOnDarkOnes() {
		var text = new DefaultTextColorScheme(System.Drawing.Color.White, System.Drawing.Color.Black);

		// Pale yellow takes the dark text colour, deep purple the light one.
		Assert.Equal(System.Drawing.Color.Black.ToArgb(), text.From("Magnitude", 6f, new SrgbColor(250, 250, 200)).ToSrgb().ToArgb());
		Assert.Equal(System.Drawing.Color.White.ToArgb(), text.From("Magnitude", 6f, new SrgbColor(40, 0, 60)).ToSrgb().ToArgb());
	}
}
