/*
 * Builds the map elements for a GlobalQuake report: a group that holds a wave circle and an
 * ongoing hypocenter marker when the revision is positive, and stays empty otherwise.
 */
using Pellaren.EEW.Map;
using System;
using System.Drawing;
using System.Globalization;

namespace Pellaren.EEW.GlobalQuake.Map {
	/// <summary>
	/// The generator for GlobalQuake earthquake map elements.
	/// </summary>
	public sealed class GlobalQuakeMapViewGenerator :
		IContextedGenerator<GlobalQuakeReport, IMapGeneratorContext, MapElement> {
		/// <inheritdoc/>
		public MapElement Generate(GlobalQuakeReport e, IMapGeneratorContext ctx, ref CultureInfo locale) {
			ArgumentNullException.ThrowIfNull(e);
			var result = new GroupElement();
			// The caller's locale is overwritten with the invariant culture.
			locale = CultureInfo.InvariantCulture;

			if (e.RevisionId > 0) {
				// PointF takes longitude as X and latitude as Y.
				result.Elements.Add(new WaveCircleElement(new PointF(e.Longitude, e.Latitude), e.OriginTime, e.Depth));
				var ongoing = new OngoingGroupElement(1f);
				// A null Quality makes the comparison false, so the hypocenter is not marked low
				// quality.
				ongoing.Elements.Add(new HypocenterElement(new PointF(e.Longitude, e.Latitude)) {
					IsLowQuality = e.Quality?.QualityLevel >= 4
				});
				result.Elements.Add(ongoing);
			}
			return result;
		}
	}
}
