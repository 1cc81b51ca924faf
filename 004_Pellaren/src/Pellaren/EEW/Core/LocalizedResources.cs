/*
 * Passes a localized resource manager on to the shared LocalizedResource initializer.
 */
namespace Pellaren.EEW.Core {
	public static class LocalizedResources {

		public static void Init(ILocalizedResourceManager manager) => Pellaren.EEW.LocalizedResource.Init(manager);
	}
}
