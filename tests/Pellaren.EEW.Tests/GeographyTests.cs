/*
 * Checks wave progress from the travel-time table and place naming by Flinn-Engdahl region.
 */
using System.Globalization;
using Pellaren.EEW.Core;
using Pellaren.EEW.FERegion;
using Xunit;

namespace Pellaren.EEW.Tests;

public class GeographyTests {
	public GeographyTests() => TestMessages.Init();

	[Fact]
	public void WavesProgressFromTheTravelTimeTable() {
		var waves = WaveTimeCalculator.Instance;

		// For the same inputs, the P wave's value is about twice the S wave's.
		Assert.InRange(waves.CalculatePWaveAngleOrPercentage(10, 60), 3.8f, 4.0f);
		Assert.InRange(waves.CalculateSWaveAngleOrPercentage(10, 60), 1.9f, 2.1f);
		// Before a wave reaches the surface its progress is the negative share of the time left.
		Assert.InRange(waves.CalculateSWaveAngleOrPercentage(10, 1), -0.7f, -0.6f);
		// Inputs beyond the table give NaN.
		Assert.True(float.IsNaN(waves.CalculatePWaveAngleOrPercentage(10, 1200)));
		Assert.True(waves.CalculatePWaveAngleOrPercentage(750, 200) > 0);
	}

	[Fact]
	public void PointsAreNamedByTheirFlinnEngdahlRegion() {
		CultureInfo? culture = CultureInfo.GetCultureInfo("en-US");
		int specificity = 0;

		Assert.Equal("Near S. Coast of Honshu, Japan", new FERegionShortNamer().Name(35.7, 139.7, ref culture, ref specificity));
		// The short namer reports specificity 3.
		Assert.Equal(3, specificity);
		// The long namer puts the wider region name before the short name.
		Assert.Equal("Japan - Kuriles - Kamchatka: Near S. Coast of Honshu, Japan", new FERegionLongNamer().Name(35.7, 139.7, ref culture, ref specificity));
		Assert.Equal("Cook Strait, New Zealand", new FERegionShortNamer().Name(-41.3, 174.8, ref culture, ref specificity));
	}
}
