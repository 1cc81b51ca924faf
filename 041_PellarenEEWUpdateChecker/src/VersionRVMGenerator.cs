using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.UpdateChecker;

/// <summary>
/// Reports a newer version of the app, or that the running one is the newest. All version reports
/// are revisions of one unit, so the latest check replaces the earlier ones; they are notices, not
/// events, so they stay out of the history.
/// </summary>
public class VersionRVMGenerator : IContextedGenerator<VersionInfo, IRVMGeneratorContext, ReportViewModel> {
	public ReportViewModel Generate(VersionInfo e, IRVMGeneratorContext ctx, ref CultureInfo engineCulture) {
		ThrowHelper.ThrowIfNull(e);
		using var lr = new LocalizedResource("", ref engineCulture);
		var resRoot = lr.RootMessageStringSet;
		ReportViewModel vm = new() {
			Title = resRoot.GetStringRequired(e is NullVersionInfo ? "TitleUpToDate" : "TitleNewVersion"),
			Source = resRoot.GetStringRequired("SourceName"),
			IsExcludedFromHistory = true,
		};
		vm.GroupKeys.Add(ReportUnitKey.Instance);
		vm.Properties.Add(new("Version", resRoot.GetStringRequired("PropertyVersion"), e.Name, -1));
		return vm;
	}

	private sealed record class ReportUnitKey : IReportUnitKey {
		public static ReportUnitKey Instance { get; } = new();
	}
}
