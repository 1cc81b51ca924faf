using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json;

namespace Pellaren.EEW.Core {
	/// <summary>
	/// Reads a category's messages from "{category}.json" (neutral) or "{category}.{culture}.json":
	/// a JSON object whose strings are messages and whose objects are nested sets.
	/// </summary>
	public abstract class JSONFileLocalizedResourceManager : ILocalizedResourceManager {
		private readonly ConcurrentDictionary<(string, string), IMessageStringSet?> _cache = new();

		/// <summary>
		/// Opens a message file by its relative path; null when it does not exist.
		/// </summary>
		protected abstract Stream? Open(string path);

		public IMessageStringSet? Load(string category, CultureInfo culture) => _cache.GetOrAdd((category, culture.Name), key => {
			using var stream = Open(key.Item2.Length == 0 ? $"{key.Item1}.json" : $"{key.Item1}.{key.Item2}.json");
			if (stream == null) return null;
			using var document = JsonDocument.Parse(stream);
			return new JsonMessageStringSet(document.RootElement.Clone());
		});

		private sealed class JsonMessageStringSet(JsonElement element) : IMessageStringSet {
			public string? GetString(string key) =>
				element.TryGetProperty(key, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

			public IMessageStringSet? GetStringSet(string key) =>
				element.TryGetProperty(key, out var value) && value.ValueKind == JsonValueKind.Object ? new JsonMessageStringSet(value) : null;
		}
	}
}
