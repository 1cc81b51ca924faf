/*
 * Speaks a CWA early warning. A cancellation gives only the cancelled notice. Otherwise
 * EEWTTSMessages.Create builds the report, never marked final, using the Taiwan culture for naming
 * the place, with the intensity passed as written.
 */
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.TTS;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx.TTS {
	public sealed class CWAEEWTTSMessageGenerator : IContextedGenerator<CWAEEW, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(CWAEEW e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			if (e.IsCancellation) return EEWTTSMessages.Cancelled(res.RootMessageStringSet, culture);
			return EEWTTSMessages.Create(res.RootMessageStringSet, context, culture, Local.TaiwanCulture, e.ReportNum, false, e.OriginTime,
				e.HypoCenter, e.Latitude, e.Longitude, e.Magnitude, e.Depth, e.MaxIntensity);
		}
	}
}
