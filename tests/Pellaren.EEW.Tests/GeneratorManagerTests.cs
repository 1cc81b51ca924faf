/*
 * Checks that a generator manager picks a generator by the input's runtime type, including through
 * its base type, and passes the context along. It returns null for inputs it cannot handle,
 * including null. When the chosen generator throws, the exception is wrapped in a
 * GeneratorException that carries the input.
 */
using System.Globalization;
using Pellaren.EEW.Core;
using Xunit;

namespace Pellaren.EEW.Tests;

public class GeneratorManagerTests {
	private class Quake { }
	private sealed class FeltQuake : Quake { }

	private sealed class QuakeNamer : IContextedGenerator<Quake, string, string> {
		public string Generate(Quake value, string context, ref CultureInfo culture) => $"{context}:{value.GetType().Name}";
	}

	private sealed class Failing : IContextedGenerator<FeltQuake, string, string> {
		public string Generate(FeltQuake value, string context, ref CultureInfo culture) => throw new FormatException("bad feed");
	}

	[Fact]
	public void AGeneratorIsFoundThroughTheInputsBaseTypeWithItsContext() {
		var manager = new ContextedGeneratorManager<string, string>([new QuakeNamer()]);
		var culture = CultureInfo.InvariantCulture;

		// No generator takes FeltQuake itself, so the one for its base Quake is used, with "ctx"
		// passed through as the context.
		Assert.Equal("ctx:FeltQuake", manager.TryGenerate(new FeltQuake(), "ctx", ref culture));
		Assert.Null(manager.TryGenerate("not a quake", "ctx", ref culture));
		// A null input yields null rather than an exception.
		Assert.Null(manager.TryGenerate(null, "ctx", ref culture));
	}

	[Fact]
	public void AFailingGeneratorIsWrappedAndStopsTheSearch() {
		// QuakeNamer could handle a FeltQuake and is listed first, yet the call ends in Failing's
		// exception: no fallback result is produced.
		GeneratorManager<string> manager = [new QuakeNamer(), new Failing()];
		var culture = CultureInfo.InvariantCulture;
		var value = new FeltQuake();

		var ex = Assert.Throws<GeneratorException>(() => manager.TryGenerate(value, ref culture));

		Assert.Same(value, ex.Value);
		// The original exception is kept as InnerException.
		Assert.IsType<FormatException>(ex.InnerException);
	}
}
