/*
 * Checks how map elements take colours from a generator context. Each element's SetColor looks the
 * type and value up in the context's schemes and sets only the colours its ColorMask allows, while
 * the others stay white, as the border assertions show.
 */
using System.Drawing;
using Pellaren.EEW.Colors;
using Pellaren.EEW.Core.Colors;
using Pellaren.EEW.Map;
using Xunit;

namespace Pellaren.EEW.Tests;

public class MapElementTests {
	/// <summary>The app's default schemes (SharedSettings): severity colours, darker borders, black or white text.</summary>
	private sealed class Context : IMapGeneratorContext {
		public bool UseContinuousColor => false;
		public IColorScheme ColorScheme { get; } = new SeverityBasedColorScheme(DefaultSeverityScheme.Instance, DefaultSeverityColorMapping.Instance);
		/// <summary>
		/// The border scheme wraps a second severity scheme built with a 0.75 mapping argument, so
		/// its 5+ colour differs from the fill colour, which the NotEqual check confirms.
		/// </summary>
		public ISubColorScheme BorderColorScheme { get; } = new WrappedColorScheme(new SeverityBasedColorScheme(DefaultSeverityScheme.Instance, new DefaultSeverityColorMapping(0.75f)));
		public ISubColorScheme TextColorScheme { get; } = new DefaultTextColorScheme(Color.White, Color.Black);
	}

	private static readonly Context Ctx = new();
	/// <summary>
	/// The expected fill colour is read from the scheme the elements use, so the test follows the
	/// scheme instead of a fixed RGB value.
	/// </summary>
	private static readonly IColor Shindo5Plus = Ctx.ColorScheme.From("Intensity:JMA", "5+");

	[Fact]
	public void AHypocentreAndALabelTakeTheSchemeColoursTheMaskAllows() {
		var hypocentre = new HypocenterElement(new PointF(139.7f, 35.7f));
		var label = new LabeledPointElement(new PointF(139.7f, 35.7f), "5+");

		// Fill mask: the hypocentre gets only its fill colour.
		hypocentre.SetColor(Ctx, "Intensity:JMA", "5+", ColorMask.Fill);
		label.SetColor(Ctx, "Intensity:JMA", "5+", ColorMask.All);

		Assert.Equal(Shindo5Plus.ToSrgb(), hypocentre.FillColor);
		Assert.Equal(Color.White, hypocentre.BorderColor);
		Assert.Equal(Shindo5Plus.ToSrgb(), label.FillColor);
		// Sub-schemes take the base colour as a third argument and derive theirs from it.
		Assert.Equal(Ctx.BorderColorScheme.From("Intensity:JMA", "5+", Shindo5Plus).ToSrgb(), label.BorderColor);
		Assert.NotEqual(label.FillColor, label.BorderColor);
		Assert.Equal(Ctx.TextColorScheme.From("Intensity:JMA", "5+", Shindo5Plus).ToSrgb(), label.TextColor);
	}

	[Fact]
	public void AnAreaMaskColoursThePolygonFillAndLeavesItsBorder() {
		// An empty polygon list is enough, since only colours are checked.
		var area = new MultiPolygonElement([]);

		area.SetColor(Ctx, "Intensity:JMA", "5+", ColorMask.Area);

		Assert.Equal(Shindo5Plus.ToSrgb(), area.FillColor);
		Assert.Equal(Color.White, area.BorderColor);
	}
}
