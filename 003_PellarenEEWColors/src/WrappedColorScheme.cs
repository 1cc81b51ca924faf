using System;
using System.Collections.Generic;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.Colors {
	/// <summary>
	/// A wrapper for <see cref="IColorScheme"/> that ignore the previous color.
	/// </summary>
	public class WrappedColorScheme : ISubColorScheme {
		/// <summary>
		/// The color given by the caller is always discarded, so results depend only on the parent
		/// scheme. This adapts an IColorScheme to ISubColorScheme.
		/// </summary>
		private readonly IColorScheme _parent;
		/// <summary>
		/// Constructs a new <see cref="WrappedColorScheme"/>.
		/// </summary>
		/// <param name="parent">The wrapped <see cref="IColorScheme"/>.</param>
		public WrappedColorScheme(IColorScheme parent) {
			_parent = parent;
		}
		/// <inheritdoc/>
		public IColor From(ReportViewModelPropertyType type, IConvertible value, IColor color) => _parent.From(type, value);
		/// <inheritdoc/>
		public IColor From(IEnumerable<(ReportViewModelPropertyType, IConvertible)> props, IColor color) => _parent.From(props);
	}
}
