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
		readonly IEnumerable<IEnumerable<IEnumerable<PointF>>> at;
		public MultiPolygonElement(IEnumerable<IEnumerable<IEnumerable<PointF>>> v) {
			// Kept as given, not copied.
			at = v;
		}
		public IEnumerable<IEnumerable<IEnumerable<PointF>>> Polygons { get => at; }
		Color au = Color.Transparent;
		public Color FillColor { get => au; set => au = value; }
		Color av = Color.White;
		public Color BorderColor { get => av; set => av = value; }
		bool aw = false;
		public bool HasLabel { get => aw; set => aw = value; }
		float ax = 2;
		public float StrokeWidth { get => ax; set => ax = value; }

		private protected override void SetColorInternal(
			IMapGeneratorContext c, ReportPT t, IConvertible v, ColorMask m
			) {
			// Fill colour is computed even for a border-only mask, since the border scheme derives
			// its colour from it.
			Colors.IColor rfc = c.ColorScheme.From(t, v);
			if ((m & ColorMask.Fill) != 0) FillColor = rfc.ToSrgb();
			if ((m & ColorMask.Border) != 0) BorderColor = c.BorderColorScheme.From(t, v, rfc).ToSrgb();
		}

		private protected override void SetColorInternal(
			IMapGeneratorContext c, IEnumerable<(ReportPT, IConvertible)> v, ColorMask m
			) {
			Colors.IColor rfc = c.ColorScheme.From(v);
			if ((m & ColorMask.Fill) != 0) FillColor = rfc.ToSrgb();
			if ((m & ColorMask.Border) != 0) BorderColor = c.BorderColorScheme.From(v, rfc).ToSrgb();
		}
	}
}
