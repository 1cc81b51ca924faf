using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Pellaren.EEW {
	/// <summary>
	/// Makes an instance of <typeparamref name="T"/> and names what it makes.
	/// </summary>
	public interface IBuilder<out T> {
		T Build();
		string GetName([NotNull] ref CultureInfo culture);
	}

	/// <summary>
	/// Builds <typeparamref name="T"/> with its parameterless constructor; subclasses give the name.
	/// </summary>
	public abstract class SimpleBuilder<T> : IBuilder<T> where T : new() {
		public T Build() => new();
		public abstract string GetName([NotNull] ref CultureInfo culture);
	}
}
