using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Pellaren.EEW.QuakeML;
using Pellaren.EEW.Report;
using QuakeML;

namespace Pellaren.EEW.USGS;

/// <summary>
/// Names USGS as the source of a QuakeML event report, and groups it by the USGS event id that
/// the ANSS catalog attributes give (catalog:eventsource "us" and catalog:eventid "7000abcd" make
/// "us7000abcd"), as ShakeMap contours are.
/// </summary>
public class USGSQuakeMLExtension : IExtension {
	private const string CatalogNamespace = "http://anss.org/xmlns/catalog/0.1";

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Extend(Event e, ReportViewModel vm, IRVMGeneratorContext context, CultureInfo culture) {
		using (var lr = new LocalizedResource("", ref culture))
			vm.Source = lr.RootMessageStringSet.GetStringRequired("AuthorityName");
		var source = GetCatalogAttribute(e, "eventsource");
		var id = GetCatalogAttribute(e, "eventid");
		if (source != null && id != null)
			vm.GroupKeys.Add(new USGSEventGroupKey(source + id));
	}

	private static string? GetCatalogAttribute(Event e, string name) =>
		e.AnyAttr?.FirstOrDefault(a => a.LocalName == name && a.NamespaceURI == CatalogNamespace)?.Value;
}
