/*
 * Turns a USGS ShakeMap contour collection into one group element: a nested group holding a
 * coloured polyline per feature, followed by a hypocenter marker.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.Map;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.USGS.Model;

using System.Globalization;

namespace Pellaren.EEW.USGS.Map;

/// <summary>
/// A generator generating <see cref="MapElement"/>s from USGS ShakeMap contours.
/// </summary>
public sealed class USGSContoursMapGenerator :
	IContextedGenerator<USGSContours, IMapGeneratorContext, MapElement>
{
	/// <inheritdoc/>
	public MapElement Generate(USGSContours? e, IMapGeneratorContext? context, ref CultureInfo? culture)
	{
		ThrowHelper.ThrowIfNull(e, nameof(e));
		// A null context falls back to the shared empty context, so SetColor always receives one.
		context ??= EmptyMapGeneratorContext.Instance;
		var root = new GroupElement();
		var contourGroup = new GroupElement();
		foreach (var feature in e.Features)
		{
			var p = feature.Properties;
			// Stroke width comes from the feature's weight, and colour from the collection-wide
			// property type plus this feature's value.
			contourGroup.Elements.Add(new MultiLineElement(GeoJSONMapUtils.ToMultiLine(feature.Geometry))
			{
				StrokeWidth = p.Weight,
			}
				.SetColor(context, USGSHelpers.GetPropertyType(USGSHelpers.GetOrInferName(e))!, USGSHelpers.ExtractPropertyValue(p)!));
		}
		root.Elements.Add(contourGroup);
		var md = e.Metadata;
		// Metadata coordinates are narrowed to float and passed longitude first, then latitude.
		root.Elements.Add(new HypocenterElement(new((float)md.Longitude, (float)md.Latitude)));
		return root;
	}
}
