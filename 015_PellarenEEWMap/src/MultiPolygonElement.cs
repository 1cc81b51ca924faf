/*
 * Holds a three-level nested sequence of points plus the fill, border, stroke width and label
 * settings used to draw it. Each SetColorInternal override takes a colour from the context's
 * colour scheme, for one property value or for several together, and writes it to fill, border or
 * both as the mask selects.
 */
namespace Pellaren.EEW.Map {
	using System;
	using System.Collections.Generic;
	using ReportPT = Pellaren.EEW.Report.ReportViewModelPropertyType;
	using PointF = System.Drawing.PointF;
	using Color = System.Drawing.Color;

	/// <summary>
	/// Equality is MapElement's, on MaxScale alone: the polygons and colours take no part.
	/// </summary>
	public class MultiPolygonElement : MapElement {
		/// <summary>
		/// Stored as the caller's reference, with no copy or null check.
		/// </summary>
		readonly IEnumerable<IEnumerable<IEnumerable<PointF>>> _polygons;
		public MultiPolygonElement(IEnumerable<IEnumerable<IEnumerable<PointF>>> polygons) {
			_polygons = polygons;
		}
		public IEnumerable<IEnumerable<IEnumerable<PointF>>> Polygons { get => _polygons; }
		/// <summary>
		/// Defaults until changed: transparent fill, white border, width 2, no label.
		/// </summary>
		Color _fillColor = Color.Transparent;
		public Color FillColor { get => _fillColor; set => _fillColor = value; }
		Color _borderColor = Color.White;
		public Color BorderColor { get => _borderColor; set => _borderColor = value; }
		bool _hasLabel = false;
		public bool HasLabel { get => _hasLabel; set => _hasLabel = value; }
		float _strokeWidth = 2;
		public float StrokeWidth { get => _strokeWidth; set => _strokeWidth = value; }

		private protected override void SetColorInternal(
			IMapGeneratorContext context, ReportPT property, IConvertible value, ColorMask mask
			) {
			Colors.IColor color = context.ColorScheme.From(property, value);
			// Mask bits are tested separately: Fill|Border sets both, and neither changes nothing.
			if ((mask & ColorMask.Fill) != 0) FillColor = color.ToSrgb();
			// The border scheme also gets the fill-scheme colour, which is computed even when the
			// Fill bit is clear.
			if ((mask & ColorMask.Border) != 0) BorderColor = context.BorderColorScheme.From(property, value, color).ToSrgb();
		}

		private protected override void SetColorInternal(
			IMapGeneratorContext context, IEnumerable<(ReportPT, IConvertible)> values, ColorMask mask
			) {
			// All property/value pairs yield one combined colour.
			Colors.IColor color = context.ColorScheme.From(values);
			if ((mask & ColorMask.Fill) != 0) FillColor = color.ToSrgb();
			if ((mask & ColorMask.Border) != 0) BorderColor = context.BorderColorScheme.From(values, color).ToSrgb();
		}
	}
}
