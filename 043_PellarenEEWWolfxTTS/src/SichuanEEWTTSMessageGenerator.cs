/*
 * Turns a SichuanEEW report into a TTSEntry. A null report throws, and a null context becomes the
 * empty one. The report's fields go to EEWTTSMessages.Create with the root string set, and
 * MaxIntensity is formatted with no decimals in the given culture.
 */
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.TTS;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx.TTS {
	public sealed class SichuanEEWTTSMessageGenerator : IContextedGenerator<SichuanEEW, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(SichuanEEW e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			return EEWTTSMessages.Create(res.RootMessageStringSet, context, culture, Local.Culture, e.ReportNum, false, e.OriginTime,
				e.HypoCenter, e.Latitude, e.Longitude, e.Magnitude, e.Depth, e.MaxIntensity?.ToString("0", culture));
		}
	}
}
