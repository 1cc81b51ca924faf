/*
 * Registers the tsunami TTS message generator with MEF under the same builder contract, and names
 * it with the shared "Tsunami" source label.
 */
using Pellaren.EEW.TTS;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Pellaren.EEW.CWAOpenData.TTS {
	[Export(typeof(IBuilder<IGenerator<TTSEntry>>))]
	public class CWATsunamiTTSMessageGeneratorBuilder : SimpleBuilder<CWATsunamiTTSMessageGenerator> {
		public override string GetName([NotNull] ref CultureInfo culture) {
			return SharedResources.SourceName("Tsunami", ref culture);
		}
	}
}
