/*
 * Four builders share the MEF export contract IBuilder<IGenerator<TTSEntry>>, so a container can
 * gather them as one set of TTS sources; each takes its building from SimpleBuilder with its own
 * generator type and only supplies GetName, a localized name looked up by a fixed key.
 */
using Pellaren.EEW.TTS;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Pellaren.EEW.FANStudio.TTS {
	/// <summary>
	/// 中国地震台网速报 TTS 信息源构建器
	/// </summary>
	[Export(typeof(IBuilder<IGenerator<TTSEntry>>))]
	public class CEAEEWTTSMessageGeneratorBuilder : SimpleBuilder<CEAEEWTTSMessageGenerator> {
		/// <inheritdoc/>
		public override string GetName([NotNull] ref CultureInfo culture) {
			// The culture is passed by reference, so SharedResources.SourceName can replace the
			// culture the caller ends up holding.
			return SharedResources.SourceName("CEAEEW", ref culture);
		}
	}
	/// <summary>
	/// 四川地震局 TTS 信息源构建器
	/// </summary>
	[Export(typeof(IBuilder<IGenerator<TTSEntry>>))]
	public class SichuanEEWTTSMessageGeneratorBuilder : SimpleBuilder<SichuanEEWTTSMessageGenerator> {
		/// <inheritdoc/>
		public override string GetName([NotNull] ref CultureInfo culture) {
			// Only the key differs from the other builders.
			return SharedResources.SourceName("SichuanEEW", ref culture);
		}
	}
	/// <summary>
	/// 福建地震局 TTS 信息源构建器
	/// </summary>
	[Export(typeof(IBuilder<IGenerator<TTSEntry>>))]
	public class FujianEEWTTSMessageGeneratorBuilder : SimpleBuilder<FujianEEWTTSMessageGenerator> {
		/// <inheritdoc/>
		public override string GetName([NotNull] ref CultureInfo culture) {
			return SharedResources.SourceName("FujianEEW", ref culture);
		}
	}
	/// <summary>
	/// ICL 速报 TTS 信息源构建器
	/// </summary>
	[Export(typeof(IBuilder<IGenerator<TTSEntry>>))]
	public class ICLEEWTTSMessageGeneratorBuilder : SimpleBuilder<ICLEEWTTSMessageGenerator> {
		/// <inheritdoc/>
		public override string GetName([NotNull] ref CultureInfo culture) {
			// The "ICLEEW" key selects this source's name entry.
			return SharedResources.SourceName("ICLEEW", ref culture);
		}
	}
}
