using Pellaren.EEW.Colors;

namespace Pellaren.EEW.Map {
	/// <summary>
	/// Represents a context for a map generator that does nothing.
	/// </summary>
	public class EmptyMapGeneratorContext : IMapGeneratorContext {
		/// <summary>
		/// The instance is created lazily on first access with no locking, so two threads racing
		/// here may each build one; callers should not rely on reference identity.
		/// </summary>
		private static EmptyMapGeneratorContext s_instance;
		/// <summary>
		/// Gets the singleton instance of <see cref="EmptyMapGeneratorContext"/>.
		/// </summary>
		public static EmptyMapGeneratorContext Instance => s_instance ??= new EmptyMapGeneratorContext();
		/// <inheritdoc/>
		public bool UseContinuousColor => false;
		/// <inheritdoc/>
		public IColorScheme ColorScheme => EmptyColorScheme.Instance;
		/// <inheritdoc/>
		public ISubColorScheme BorderColorScheme => EmptyColorScheme.WrappedInstance;
		/// <inheritdoc/>
		public ISubColorScheme TextColorScheme => EmptyColorScheme.WrappedInstance;
	}
}
