using Pellaren.EEW.Colors;

namespace Pellaren.EEW.Core.Colors;

/// <summary>
/// The SREV scheme for borders: severities take the darker border ramp.
/// </summary>
public class SREVBorderColorScheme : SREVColorScheme
{
	protected override ISeverityColorMapping SeverityColorMapping => SREVBorderSeverityColorMapping.Instance;
}
