namespace Pellaren.EEW.Report {
	/// <summary>
	/// Orders properties of one type taken from several reports: the most accurate (lowest
	/// <see cref="ReportViewModelProperty.AccuracyOrder"/>) first and, among equals, the most
	/// severe.
	/// </summary>
	public sealed class DefaultRVMPropertyInnerComparer : IComparer<ReportViewModelProperty> {
		public static DefaultRVMPropertyInnerComparer Instance { get; } = new();

		public int Compare(ReportViewModelProperty? x, ReportViewModelProperty? y) {
			if (x == null) return y == null ? 0 : -1;
			if (y == null) return 1;
			var res = x.AccuracyOrder.CompareTo(y.AccuracyOrder);
			if (res != 0) return res;
			return y.Severity.CompareTo(x.Severity);
		}
	}

	/// <summary>
	/// Orders properties of different types for a report group, the first giving the group's key
	/// and colour: warnings, then intensities, heights, ground motion, magnitudes and depth, and
	/// among equal ranks the most severe. A type without a rank of its own takes its parent's
	/// ("PGA:CWASIS" ranks as "PGA"); one with none sorts last.
	/// </summary>
	public sealed class DefaultRVMPropertyOuterComparer : IComparer<ReportViewModelProperty> {
		public static DefaultRVMPropertyOuterComparer Instance { get; } = new();

		private static readonly Dictionary<ReportViewModelPropertyType, int> s_ranks = new() {
			["Severity"] = -1,
			["TsunamiWarning"] = -1,
			["VolcanicWarning"] = -1,
			// CSIS ranks ahead of the other intensity scales, which share 20.
			["Intensity:CSIS"] = 7,
			["Intensity:JMA"] = 20,
			["Intensity:CWASIS"] = 20,
			["Intensity:MMI"] = 20,
			["Intensity:JMALPGM"] = 21,
			["Intensity"] = 23,
			["TsunamiHeight"] = 24,
			["PlumeHeightAboveCrater"] = 24,
			["PGA"] = 31,
			["PGV"] = 32,
			["Magnitude:Moment"] = 41,
			["Magnitude:JMA"] = 42,
			["Magnitude:Local"] = 43,
			["Magnitude:SurfaceWave"] = 44,
			["Magnitude"] = 45,
			["HypocenterDepth"] = 50,
		};

		private static int? FindRank(ReportViewModelPropertyType? type) {
			for (; type is not null; type = type.Parent)
				if (s_ranks.TryGetValue(type, out var rank)) return rank;
			return null;
		}

		public int Compare(ReportViewModelProperty? x, ReportViewModelProperty? y) {
			if (x == null) return y == null ? 0 : -1;
			if (y == null) return 1;
			var res = (FindRank(x.Type) ?? int.MaxValue).CompareTo(FindRank(y.Type) ?? int.MaxValue);
			if (res != 0) return res;
			return y.Severity.CompareTo(x.Severity);
		}

		/// <summary>
		/// Whether the property's type has a rank: others, such as a version or a quality figure,
		/// are left out of group cards.
		/// </summary>
		public bool ShouldDisplayInGroup(ReportViewModelProperty property) => FindRank(property.Type).HasValue;
	}
}
