using System;
using System.Drawing;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Colors {
	/// <summary>
	/// A color scheme that assigns the same color to all tags.
	/// </summary>
	public class EmptyColorScheme : IColorScheme {
		/// <summary>
		/// Both instances are created on first access, and WrappedInstance always wraps the same
		/// Instance.
		/// </summary>
		private static EmptyColorScheme? s_instance;
		private static WrappedColorScheme? s_wrappedInstance;
		/// <summary>
		/// Singleton instance.
		/// </summary>
		public static EmptyColorScheme Instance => s_instance ??= new();
		/// <summary>
		/// Singleton instance as <see cref="ISubColorScheme"/>.
		/// </summary>
		public static WrappedColorScheme WrappedInstance => s_wrappedInstance ??= new(Instance);
		/// <inheritdoc/>
		public IColor From(ReportViewModelPropertyType type, IConvertible value) => SrgbColor.FromColor(Color.Gray);
	}
}
