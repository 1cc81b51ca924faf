using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Pellaren.EEW {
	/// <summary>
	/// A set of messages: strings and nested sets by key.
	/// </summary>
	public interface IMessageStringSet {
		string? GetString(string key);
		IMessageStringSet? GetStringSet(string key);

		public string GetStringRequired(string key) => GetString(key) ?? throw new KeyNotFoundException($"Message \"{key}\" is missing.");
		public string GetStringOrDefault(string key, string defaultValue) => GetString(key) ?? defaultValue;
		public IMessageStringSet GetStringSetRequired(string key) => GetStringSet(key) ?? throw new KeyNotFoundException($"Message set \"{key}\" is missing.");
	}

	/// <summary>
	/// Loads the messages of one category written for exactly one culture; null when there are none.
	/// The invariant culture stands for the category's neutral messages.
	/// </summary>
	public interface ILocalizedResourceManager {
		IMessageStringSet? Load(string category, CultureInfo culture);
	}

	/// <summary>
	/// The messages of one category in the culture nearest to the one asked for.
	/// </summary>
	public sealed class LocalizedResource : IDisposable {
		private static ILocalizedResourceManager? s_manager;
		/// <summary>
		/// The neutral message files are written in English.
		/// </summary>
		private static readonly CultureInfo s_neutralCulture = CultureInfo.GetCultureInfo("en");

		public static void Init(ILocalizedResourceManager manager) => s_manager = manager;

		public IMessageStringSet RootMessageStringSet { get; }

		/// <summary>
		/// The empty name stands for the calling assembly's category, so callers passing "" are
		/// marked NoInlining, as this constructor is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocalizedResource(string name, [NotNull] ref CultureInfo? culture) {
			if (name.Length == 0) name = Assembly.GetCallingAssembly().GetName().Name!;
			RootMessageStringSet = Load(name, ref culture);
		}

		public LocalizedResource(Type type, [NotNull] ref CultureInfo? culture) {
			RootMessageStringSet = Load(type.FullName!, ref culture);
		}

		/// <summary>
		/// Tries the culture and its parents, then the neutral messages. A null culture means the
		/// current UI culture. On return the culture is the one the messages are in.
		/// </summary>
		private static IMessageStringSet Load(string category, [NotNull] ref CultureInfo? culture) {
			var manager = s_manager ?? throw new InvalidOperationException("LocalizedResource.Init has not been called.");
			culture ??= CultureInfo.CurrentUICulture;
			for (var c = culture; !c.Equals(CultureInfo.InvariantCulture); c = c.Parent) {
				if (manager.Load(category, c) is { } set) {
					culture = c;
					return set;
				}
			}
			culture = s_neutralCulture;
			return manager.Load(category, CultureInfo.InvariantCulture)
				?? throw new MissingManifestResourceException($"No messages for \"{category}\".");
		}

		public void Dispose() { }
	}

	public static class LocalText {
		/// <summary>
		/// The category prefix of a type's messages: its namespace.
		/// </summary>
		public static string GetCategoryPrefix<T>() => typeof(T).Namespace!;
	}
}
