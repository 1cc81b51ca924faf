using System.Globalization;
using Pellaren.EEW.Report;
using QuakeML;

namespace Pellaren.EEW.QuakeML;

/// <summary>
/// Adds to a report made from a QuakeML event what only the event's agency knows, such as its own
/// event id; see <see cref="QuakeMLEventRVMGenerator.AddExtension(IExtension)"/>.
/// </summary>
public interface IExtension {
	void Extend(Event e, ReportViewModel vm, IRVMGeneratorContext context, CultureInfo culture);
}
