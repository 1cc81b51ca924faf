using System.Globalization;

namespace Pellaren.EEW {
	/// <summary>
	/// Makes a <typeparamref name="TOut"/> from a value. The culture is passed by ref, so a
	/// generator may replace it with the culture it actually used.
	/// </summary>
	public interface IGenerator<out TOut> {
		TOut Generate(object value, ref CultureInfo culture);
	}

	/// <summary>
	/// A generator that also takes a context. Without one, the default context is passed.
	/// </summary>
	public interface IContextedGenerator<in TContext, out TOut> : IGenerator<TOut> {
		TOut Generate(object value, TContext context, ref CultureInfo culture);
		TOut IGenerator<TOut>.Generate(object value, ref CultureInfo culture) => Generate(value, default!, ref culture);
	}

	/// <summary>
	/// A generator for inputs of type <typeparamref name="TIn"/>; implementers write only the typed
	/// method, and the untyped forms cast to it.
	/// </summary>
	public interface IContextedGenerator<in TIn, in TContext, out TOut> : IContextedGenerator<TContext, TOut> {
		TOut Generate(TIn value, TContext context, ref CultureInfo culture);
		TOut IContextedGenerator<TContext, TOut>.Generate(object value, TContext context, ref CultureInfo culture) => Generate((TIn)value, context, ref culture);
	}
}
