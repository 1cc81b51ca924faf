using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace Pellaren.EEW.Wolfx.Model {
	/// <summary>
	/// A source's list of its latest earthquakes (cenc_eqlist), newest first.
	/// </summary>
	public sealed class WolfxEarthquakeList<T>(IReadOnlyList<T> earthquakes) {
		public IReadOnlyList<T> Earthquakes { get; } = earthquakes;

		/// <summary>
		/// The feed numbers the list's members "No1", "No2", …; its other members (the type, a
		/// checksum) are not earthquakes.
		/// </summary>
		internal static WolfxEarthquakeList<T> Read(JsonElement list, JsonTypeInfo<T> typeInfo) => new(
			list.EnumerateObject()
				.Select(p => (Member: p, Number: p.Name.StartsWith("No", StringComparison.Ordinal) && int.TryParse(p.Name.AsSpan(2), out var n) ? n : 0))
				.Where(p => p.Number > 0)
				.OrderBy(p => p.Number)
				.Select(p => p.Member.Value.Deserialize(typeInfo) ?? throw new JsonException($"Null earthquake \"{p.Member.Name}\"."))
				.ToList()
		);
	}
}
