using System.Globalization;

namespace Pellaren.EEW {
	/// <summary>
	/// Names a point. The culture may be replaced by the one the name is in, and the specificity
	/// by that of the name; null means no name.
	/// </summary>
	public interface ILocationNamer {
		string? Name(double lat, double lon, ref CultureInfo? culture, ref int specificity);
	}

	/// <summary>
	/// Names nothing, so callers fall back to their own names.
	/// </summary>
	public sealed class EmptyLocationNamer : ILocationNamer {
		public static EmptyLocationNamer Instance { get; } = new();
		public string? Name(double lat, double lon, ref CultureInfo? culture, ref int specificity) => null;
	}
}
