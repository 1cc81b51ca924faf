/*
 * Holds one fixed en-US culture for formatting that should not follow the machine's locale.
 */
using System.Globalization;

namespace Pellaren.EEW.NOAA;

public static class Local {
	public static readonly CultureInfo Culture = SharedCultures.Get("en-US");
}
