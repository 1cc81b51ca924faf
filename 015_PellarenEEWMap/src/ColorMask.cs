using System;

namespace Pellaren.EEW.Map {
	/// <summary>
	/// Which colours of an element <see cref="MapElement.SetColor(IMapGeneratorContext, Report.ReportViewModelPropertyType, IConvertible, ColorMask)"/> sets.
	/// </summary>
	[Flags]
	public enum ColorMask {
		Fill = 1,
		Border = 2,
		Text = 4,
		// Area and Alpha colour the fill of an area (generators pass them to MultiPolygonElement,
		// as others pass Fill to it), and MultiPolygonElement tests only Fill and Border: so each
		// carries the Fill bit, with a bit of its own to tell it apart.
		Area = Fill | 8,
		Alpha = Fill | 16,
		All = Fill | Border | Text | Area | Alpha,
	}
}
