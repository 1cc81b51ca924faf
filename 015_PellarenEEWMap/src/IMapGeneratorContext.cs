using Pellaren.EEW.Colors;

namespace Pellaren.EEW.Map {
	/// <summary>
	/// What map generators get from the app: the colour schemes for fills, borders and text, and
	/// whether values are coloured on a continuous scale instead of by class.
	/// </summary>
	public interface IMapGeneratorContext {
		bool UseContinuousColor { get; }
		IColorScheme ColorScheme { get; }
		ISubColorScheme BorderColorScheme { get; }
		ISubColorScheme TextColorScheme { get; }
	}
}
