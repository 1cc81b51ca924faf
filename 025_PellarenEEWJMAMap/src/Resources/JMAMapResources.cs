using System;
using System.IO;

namespace Pellaren.EEW.JMA.Map.Resources {
	/// <summary>
	/// The JMA map data embedded in this assembly (the files beside this one).
	/// </summary>
	internal static class JMAMapResources {
		private const string Prefix = "Pellaren.EEW.JMA.Map.Resources.";

		public static Stream Open(string name) =>
			typeof(JMAMapResources).Assembly.GetManifestResourceStream(Prefix + name)
			?? throw new InvalidOperationException($"Missing resource {name}.");
	}
}
