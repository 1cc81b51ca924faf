using System.Collections;
using System.Globalization;
using Pellaren.EEW.Support;

namespace Pellaren.EEW.Core {
	/// <summary>
	/// Keys each generator by the input type it is written for and looks a value up by its type,
	/// then by its base types. A generator with no typed input serves every type.
	/// </summary>
	public abstract class GeneratorManagerBase<TGenerator, TOut> : GeneratorRegistry<Type, TGenerator, TOut>, IEnumerable<TGenerator>
		where TGenerator : IGenerator<TOut> {
		protected GeneratorManagerBase() { }
		protected GeneratorManagerBase(IEnumerable<TGenerator> generators) : base(generators) { }

		protected override Type ResolveKey(object value) => value.GetType();

		protected override Type KeyOf(TGenerator generator) => generator.GetType().GetInterfaces()
			.FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IContextedGenerator<,,>))
			?.GetGenericArguments()[0] ?? typeof(object);

		protected override Type GetParentKey(Type key) => key.BaseType!;

		/// <summary>
		/// The result of the first generator found for the value, or default when there is none.
		/// </summary>
		public TOut TryGenerate(object? value, ref CultureInfo culture) => GenerateText(value!, ref culture);

		public void Add(TGenerator generator) => Register(generator);

		public IEnumerator<TGenerator> GetEnumerator() {
			lock (Generators) return Generators.Values.SelectMany(l => l).ToList().GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	/// <summary>
	/// A generator manager whose generators also take a context.
	/// </summary>
	public class ContextedGeneratorManager<TContext, TOut> : GeneratorManagerBase<IContextedGenerator<TContext, TOut>, TOut> {
		private sealed record ContextedValue(object Value, TContext Context) {
			public override string? ToString() => Value.ToString();
		}

		public ContextedGeneratorManager() { }
		public ContextedGeneratorManager(IEnumerable<IContextedGenerator<TContext, TOut>> generators) : base(generators) { }

		protected override Type ResolveKey(object value) => base.ResolveKey(value is ContextedValue c ? c.Value : value);

		protected override TOut InvokeGenerator(IContextedGenerator<TContext, TOut> generator, object value, ref CultureInfo culture) =>
			value is ContextedValue c ? generator.Generate(c.Value, c.Context, ref culture) : base.InvokeGenerator(generator, value, ref culture);

		/// <inheritdoc cref="GeneratorManagerBase{TGenerator, TOut}.TryGenerate(object?, ref CultureInfo)"/>
		public TOut TryGenerate(object? value, TContext context, ref CultureInfo culture) =>
			value == null ? default! : GenerateText(new ContextedValue(value, context), ref culture);
	}
}
