/*
 * Exports this builder under the IBuilder<IGenerator<TTSEntry>> contract so MEF composition finds
 * it by that interface; it supplies a culture-specific display name.
 */
using Pellaren.EEW;
using Pellaren.EEW.TTS;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Pellaren.EEW.NOAA.TTS {
	/// <summary>
	/// The builder of <see cref="NOAATTSMessageGenerator"/>.
	/// </summary>
	[Export(typeof(IBuilder<IGenerator<TTSEntry>>))]
	public class NOAATTSMessageGeneratorBuilder : SimpleBuilder<NOAATTSMessageGenerator> {
		/// <inheritdoc/>
		public override string GetName([NotNull] ref CultureInfo culture) {
			// The name is the shared source name for the given culture, which is passed on by
			// reference.
			return SharedResources.SourceName(ref culture);
		}
	}
}
