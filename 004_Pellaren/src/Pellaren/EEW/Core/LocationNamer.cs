using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace Pellaren.EEW.Core {
	public class LocationNamer {

		/// <summary>
		/// Gets or sets the underlying namer.
		/// </summary>
		public ILocationNamer Namer { get; set; } = EmptyLocationNamer.Instance;
		private IReadOnlyDictionary<string, IReadOnlyCollection<string>> _coordiantedCultures = new Dictionary<string, IReadOnlyCollection<string>>();

		/// <summary>
		/// Names the location.
		/// </summary>
		/// <param name="lat">The latitude.</param>
		/// <param name="lon">The longitude.</param>
		/// <param name="query">The query culture.</param>
		/// <param name="result">The effective culture.</param>
		/// <param name="name">The name.</param>
		/// <param name="specificity">The specificity of the name.</param>
		/// <returns>Whether the name was changed.</returns>
		public bool Name(double lat, double lon, CultureInfo query, [NotNull] ref CultureInfo? result, out string? name, ref int specificity) {
			// Skips the lookup when the query culture already matches the current result culture,
			// directly or through a coordinated pair. Precision is reset to 0 and nothing is
			// renamed.
			if (IsMatchedCultures(query, result)) {
				name = null;
				specificity = 0;
				return false;
			}
			name = Namer.Name(lat, lon, ref result, ref specificity);
			if (name == null) {
				// Falls back to the generic UnknownLocation string. The result culture may change
				// to that of the message set used.
				using var r = CoreMessages.Generic(ref result);
				name = r.RootMessageStringSet.GetStringRequired("UnknownLocation");
			}
			return true;
		}

		public void SetCoordinatedCultures(IEnumerable<(string, string)> pairs) {
			// Groups the pairs by their first culture. Every second culture is kept, and the whole
			// map is replaced rather than merged.
			_coordiantedCultures = pairs.GroupBy(c => c.Item1).ToDictionary(g => g.Key, IReadOnlyCollection<string> (g) => {
				var l = new List<string>(); l.AddRange(g.Select(i => i.Item2));
				return l.AsReadOnly();
			});
		}

		public bool IsMatchedCultures(CultureInfo a, CultureInfo? b) => CultureHelpers.IsMatchedCultures(_coordiantedCultures, a, b);
	}
}
