/*
 * Registers the earthquake TTS message generator with MEF as a builder of TTS-entry generators,
 * and names it with a localized "Earthquake" source label.
 */
using Pellaren.EEW.TTS;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Pellaren.EEW.CWAOpenData.TTS {
	[Export(typeof(IBuilder<IGenerator<TTSEntry>>))]
	public class CWAEarthquakeTTSMessageGeneratorBuilder : SimpleBuilder<CWAEarthquakeTTSMessageGenerator> {
		public override string GetName([NotNull] ref CultureInfo culture) {
			return SharedResources.SourceName("Earthquake", ref culture);
		}
	}
}
