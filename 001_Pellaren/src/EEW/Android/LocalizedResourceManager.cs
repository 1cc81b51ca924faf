/*
 * Opens localized message files from the app's Android assets under the messages folder, returning
 * null when the asset cannot be opened.
 */
using Android.Content.Res;
using Pellaren.EEW.Core;

namespace Pellaren.EEW.Android {
	internal sealed class LocalizedResourceManager(AssetManager assets) : JSONFileLocalizedResourceManager {
		private readonly AssetManager _assets = assets;

		protected override Stream? Open(string path) {
			try {
				return _assets.Open(Path.Combine("messages", path));
			}
			catch (Java.IO.IOException) {
				return null;
			}
		}
	}
}
