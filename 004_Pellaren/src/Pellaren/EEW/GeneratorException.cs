namespace Pellaren.EEW {
	/// <summary>
	/// Wraps the failure of one generator with the value it was given.
	/// </summary>
	public class GeneratorException : Exception {
		public object Value { get; }
		public object Generator { get; }
		public Type OutputType { get; }

		public GeneratorException(object value, object generator, Type outType, Exception inner)
			: base($"{generator} failed to generate {outType.Name} from {value}.", inner) {
			Value = value;
			Generator = generator;
			OutputType = outType;
		}
	}
}
