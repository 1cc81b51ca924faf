using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pellaren.EEW.Colors {
	/// <summary>
	/// A color scheme on reports.
	/// </summary>
	public interface IColorScheme : ISeverityColorMapping {
		/// <summary>
		/// Calculates the color from <see cref="Report.Reports.Report"/> property.
		/// </summary>
		/// <param name="type">The type of the tag.</param>
		/// <param name="value">The value of the tag.</param>
		/// <returns>The color.</returns>
		IColor From(ReportViewModelPropertyType type, IConvertible value);
		/// <summary>
		/// Calculates the color from a collection of properties.
		/// </summary>
		/// <param name="props">The properties.</param>
		/// <returns>The color.</returns>
		/// <remarks>
		/// Delegates to <see cref="From(ReportViewModelPropertyType, IConvertible)"/> by default.
		/// </remarks>
		public IColor From(IEnumerable<(ReportViewModelPropertyType, IConvertible)> props) {
			// Only the first property is used and the rest are ignored. An empty sequence yields
			// the default key with a null value.
			var first = props.FirstOrDefault();
			return From(first.Item1, first.Item2);
		}
		/// <summary>
		/// Severity goes through the property path under the "Severity" type. An implementation
		/// must handle that type, or severity mapping falls to its generic handling.
		/// </summary>
		IColor ISeverityColorMapping.From(float severity) {
			return From("Severity", severity);
		}
	}

	/// <summary>
	/// A subordinate color scheme on reports. It needs to be implemented in conjunction with <see cref="IColorScheme"/>, and is not intended to be used on its own.
	/// </summary>
	public interface ISubColorScheme {
		/// <summary>
		/// Calculates the color from <see cref="Report.Reports.Report"/> property.
		/// </summary>
		/// <param name="type">The type of the tag.</param>
		/// <param name="value">The value of the tag.</param>
		/// <param name="color">The parent color scheme.</param>
		/// <returns>The color.</returns>
		IColor From(ReportViewModelPropertyType type, IConvertible value, IColor color);
		/// <summary>
		/// Calculates the color from a collection of properties.
		/// </summary>
		/// <param name="props">The properties.</param>
		/// <param name="color">The parent color scheme.</param>
		/// <returns>The color.</returns>
		/// <remarks>
		/// Delegates to <see cref="From(ReportViewModelPropertyType, IConvertible, IColor)"/> by default.
		/// </remarks>
		public IColor From(IEnumerable<(ReportViewModelPropertyType, IConvertible)> props, IColor color) {
			// As in IColorScheme, only the first property counts. An empty sequence passes the
			// default key and null.
			var first = props.FirstOrDefault();
			return From(first.Item1, first.Item2, color);
		}
	}

	/// <summary>
	/// A color scheme that is based on the severity.
	/// </summary>
	public class SeverityBasedColorScheme : IColorScheme {
		/// <summary>
		/// Two-step lookup: the scheme turns tags into a severity, then the mapping turns that
		/// severity into a color. The collection overload passes every property to the scheme.
		/// </summary>
		private readonly ISeverityScheme _scheme;
		private readonly ISeverityColorMapping _mapping;

		/// <summary>
		/// Constructs a new <see cref="SeverityBasedColorScheme"/>.
		/// </summary>
		/// <param name="scheme">The severity scheme.</param>
		/// <param name="mapping">The severity color mapping.</param>
		public SeverityBasedColorScheme(ISeverityScheme scheme, ISeverityColorMapping mapping) {
			_scheme = scheme;
			_mapping = mapping;
		}

		/// <inheritdoc/>
		public IColor From(ReportViewModelPropertyType type, IConvertible value) => _mapping.From(_scheme.From(type, value));

		/// <inheritdoc/>
		public IColor From(IEnumerable<(ReportViewModelPropertyType, IConvertible)> props) => _mapping.From(_scheme.From(props));
	}
}
