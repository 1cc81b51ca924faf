/*
 * Builds a map element group for one BMKG earthquake, and sets the caller's culture to
 * Local.Culture. Intensity entries are sorted by the Roman value of their High field and matched
 * by area name. A level-3 match adds only a label at that area's center. Otherwise a level-2
 * polygon and its center label are tried, then retried once without a leading "Kab. ". Polygons
 * and labels collect in two groups that are added in that order, followed by the hypocenter when
 * coordinates parse.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.Map;
using Pellaren.EEW.Report;
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Pellaren.EEW.BMKGOpenData.Map {
	/// <summary>
	/// Generator for generating map elements for a BMKG earthquake.
	/// </summary>
	public class BMKGEarthquakeMapGenerator : IContextedGenerator<BMKGEarthquake, IMapGeneratorContext, MapElement> {
		/// <inheritdoc/>
		public MapElement Generate(BMKGEarthquake e, IMapGeneratorContext ctx, ref CultureInfo info) {
			ThrowHelper.ThrowIfNull(e);
			ctx ??= EmptyMapGeneratorContext.Instance;
			var res = new GroupElement();
			info = Local.Culture;
			if (e.Intensity is {} intensity) {
				var level2Group = new GroupElement();
				var labelElem = new GroupElement();
				foreach (var (_, iIntensity, area) in BMKGHelpers.ExtractIntensity(intensity).OrderBy(i => i.High.RomanToInteger())) {
					var iIntensityOrEmpty = string.IsNullOrEmpty(iIntensity) ? "?" : iIntensity;
					int? iIntensityInteger = iIntensity.RomanToInteger();
					// A zero result counts as no level, so null rather than 0 reaches SetColor.
					if (iIntensityInteger == 0) iIntensityInteger = null;
					string level2Scope = area;
					// A level-3 match whose center is null adds nothing and does not fall back to
					// level 2.
					if (IndonesiaAdminBoundList.Instance.TryGetLevel3Center(level2Scope, out var pos)) {
						if (pos != null) {
							labelElem.Elements.Add(
								new LabeledPointElement(pos.Value.ToPoint(), iIntensityOrEmpty) {
									IsAreaLabel = true
								}
								.SetColor(ctx, "Intensity:MMI", iIntensityInteger, ColorMask.All)
							);
						}
					}
					else if (!TryAddLevel2Area(ctx, level2Group, labelElem, iIntensityOrEmpty, iIntensityInteger, level2Scope)) {
						if (level2Scope.StartsWith("Kab. ", StringComparison.Ordinal)) {
							// Example: "Kab. X" becomes "X" for the second lookup; if that also
							// fails, the entry is dropped silently.
							level2Scope = level2Scope[5..];
						}
						TryAddLevel2Area(ctx, level2Group, labelElem, iIntensityOrEmpty, iIntensityInteger, level2Scope);
					}
				}
				res.Elements.Add(level2Group);
				res.Elements.Add(labelElem);
			}
			if (BMKGHelpers.ExtractCoordinates(e.Coordinates, out float lat, out float lon)) {
				// PointF takes longitude as X and latitude as Y.
				res.Elements.Add(new HypocenterElement(new PointF(lon, lat)));
			}
			return res;
		}

		/// <summary>
		/// Returns true once the polygon is added, even when no center exists for the label.
		/// </summary>
		static bool TryAddLevel2Area(IMapGeneratorContext ctx, GroupElement polyGroup, GroupElement labelGroup, string displayIntensity, int? iIntensityInteger, string scope) {
			if (
				IndonesiaAdminBoundList.Instance.TryGetLevel2(scope, out var pgon) &&
				pgon != null
			) {
				polyGroup.Elements.Add(
					new MultiPolygonElement(pgon.ToMultiPolygon()) {
						HasLabel = true
					}
					.SetColor(ctx, "Intensity:MMI", iIntensityInteger, ColorMask.Fill)
				);
				if (IndonesiaAdminBoundList.Instance.TryGetLevel2Center(scope, out var pos) && pos != null) {
					labelGroup.Elements.Add(
						new LabeledPointElement(pos.Value.ToPoint(), displayIntensity) {
							IsAreaLabel = true
						}
						.SetColor(ctx, "Intensity:MMI", iIntensityInteger, ColorMask.All)
						);
				}
				return true;
			}
			return false;
		}
	}
}
