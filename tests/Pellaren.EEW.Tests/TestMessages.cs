using Pellaren.EEW.Core;

namespace Pellaren.EEW.Tests;

/// <summary>
/// Opens the app's message files, and the tests' own, from the folders copied beside the tests.
/// </summary>
internal sealed class TestMessages : JSONFileLocalizedResourceManager {
	private static readonly string[] s_folders = ["messages", "data/messages"];
	private static readonly TestMessages s_instance = new();

	protected override Stream? Open(string path) {
		foreach (var folder in s_folders) {
			var file = Path.Combine(AppContext.BaseDirectory, folder, path);
			if (File.Exists(file)) return File.OpenRead(file);
		}
		return null;
	}

	public static void Init() => LocalizedResource.Init(s_instance);
}
