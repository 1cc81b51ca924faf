using System.Globalization;
using Pellaren.EEW.Core.Colors;
using Pellaren.EEW.Report;

namespace Pellaren.EEW {
	/// <summary>
	/// The context generators use when they are given none: the default severity scheme, and no
	/// location names.
	/// </summary>
	public sealed class EmptyRVMGeneratorContext : IRVMGeneratorContext {
		public static EmptyRVMGeneratorContext Instance { get; } = new();

		public ISeverityScheme SeverityScheme => DefaultSeverityScheme.Instance;

		public bool NameLocation(double lat, double lon, CultureInfo localCulture, ref CultureInfo targetCulture, out string name, out int specificity) {
			name = null!;
			specificity = 0;
			return false;
		}
	}
}
