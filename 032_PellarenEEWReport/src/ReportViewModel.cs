using System.Collections.ObjectModel;
using System.Globalization;

namespace Pellaren.EEW.Report {
	/// <summary>
	/// One report as shown: what a generator makes from a source's model. The engine sets Model,
	/// Culture and UtcIssueTime; the rest comes from the generator.
	/// </summary>
	public class ReportViewModel {
		public string? Title { get; set; }
		public string? Source { get; set; }
		public string? Location { get; set; }
		public LocationSpecificity LocationSpecificity { get; set; }
		public string? Predicate { get; set; }
		public DateTimeOffset? Time { get; set; }
		public TimeZoneInfo TimeZone { get; set; } = TimeZoneInfo.Utc;
		public CultureInfo Culture { get; set; } = CultureInfo.InvariantCulture;
		public List<ReportViewModelProperty> Properties { get; } = [];
		/// <summary>
		/// The keys that group this report with others. Unit keys among them also tie the report to
		/// its unit.
		/// </summary>
		public Collection<IReportGroupKey> GroupKeys { get; } = [];
		public IReadOnlyCollection<IReportUnitKey> UnitKeys => GroupKeys.OfType<IReportUnitKey>().ToList();
		public IReportRevisionKey? RevisionKey { get; set; }
		public DateTimeOffset? InvalidatedTime { get; set; }
		public DateTime UtcIssueTime { get; set; }
		public bool IsExcludedFromHistory { get; set; }
		public object? Model { get; set; }
	}

	/// <summary>
	/// How closely a report's location is named; higher is closer. The namers give it as a
	/// number, 3 naming a region.
	/// </summary>
	public enum LocationSpecificity {
		Region = 3,
		Locality = 4,
	}
}
