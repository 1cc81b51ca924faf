/*
 * Checks message lookup through LocalizedResource, which takes a category and a culture by ref and
 * writes back the culture whose messages it found. It also checks LocationNamer's fallback name
 * for a point it cannot name, and how coordinated cultures change that.
 */
using System.Globalization;
using System.Resources;
using Pellaren.EEW.Core;
using Xunit;

namespace Pellaren.EEW.Tests;

public class MessageTests {
	public MessageTests() => TestMessages.Init();

	/// <summary>
	/// Returns the message together with the culture LocalizedResource wrote back into c.
	/// </summary>
	private static (string?, CultureInfo) Read(string culture, string key) {
		CultureInfo? c = CultureInfo.GetCultureInfo(culture);
		using var resource = new LocalizedResource("", ref c);
		return (resource.RootMessageStringSet.GetString(key), c);
	}

	[Fact]
	public void AMessageIsReadForACultureOrItsParentAndFallsBackToEnglish() {
		// fr-CA is answered by its parent fr, while de-DE falls back to en.
		Assert.Equal(("Bonjour", CultureInfo.GetCultureInfo("fr")), Read("fr-CA", "Greeting"));
		Assert.Equal(("Hello", CultureInfo.GetCultureInfo("en")), Read("de-DE", "Greeting"));
	}

	[Fact]
	public void NestedSetsAndMissingMessages() {
		CultureInfo? c = CultureInfo.InvariantCulture;
		using var resource = new LocalizedResource(typeof(MessageTests).Namespace!, ref c);
		var root = resource.RootMessageStringSet;

		Assert.Equal("Nested", root.GetStringSetRequired("Set").GetStringRequired("Inner"));
		Assert.Equal("fallback", root.GetStringOrDefault("Absent", "fallback"));
		Assert.Throws<KeyNotFoundException>(() => root.GetStringRequired("Absent"));
		// An unknown category throws at construction, before any lookup.
		Assert.Throws<MissingManifestResourceException>(() => new LocalizedResource("No.Such.Category", ref c));
	}

	[Fact]
	public void AnUnnamedPointFallsBackToTheUnknownLocationMessage() {
		var namer = new LocationNamer();
		CultureInfo? result = CultureInfo.GetCultureInfo("en-US");
		int precision = 3;

		Assert.True(namer.Name(35, 139, CultureInfo.GetCultureInfo("ja-JP"), ref result, out var name, ref precision));
		Assert.Equal("Unknown location", name);
		// Once ja is paired with en, the same point returns false instead of the fallback name.
		namer.SetCoordinatedCultures([("ja", "en")]);
		Assert.False(namer.Name(35, 139, CultureInfo.GetCultureInfo("ja-JP"), ref result, out _, ref precision));
	}
}
