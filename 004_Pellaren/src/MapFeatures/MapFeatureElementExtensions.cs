using Pellaren.Common.Compat;
using Pellaren.EEW.Features;
using Pellaren.EEW.MapElement;
using System.Collections.ObjectModel;

namespace MapFeatures {
	/// <summary>
	/// Extension methods for <see cref="MapFeatureElement"/>.
	/// </summary>
	public static class MapFeatureElementExtensions {
		/// <summary>
		/// Reads the renderer scopes of a map element.
		/// </summary>
		public static Collection<IMapFeatureRendererScope> GetExtraRendererScopes(this MapFeatureElement @this) {
			// Fails fast on a null receiver, because an extension method can be called on null
			// without a null-reference error.
			ThrowHelper.ThrowIfNull(@this);
			return @this.ExtraRendererScopes;
		}
	}
}
