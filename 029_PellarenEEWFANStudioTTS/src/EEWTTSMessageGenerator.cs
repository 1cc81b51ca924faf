/*
 * Builds the spoken entry for an early warning from one of several feeds. Each sealed subclass
 * fixes the culture in which the context names coordinates. A cancellation yields only a
 * cancellation line. Otherwise the entry joins a serial line, a headline with time, place,
 * magnitude and default type, an optional depth and an optional epicentre intensity. The context
 * may replace both the place name and the culture used for formatting.
 */
using System.Globalization;
using System.Text;
using Pellaren.Common.Compat;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.TTS;

namespace Pellaren.EEW.FANStudio.TTS {
	/// <summary>
	/// Speaks an early warning of the feed, or its cancellation; the sources differ only in the
	/// culture of their place names.
	/// </summary>
	public abstract class EEWTTSMessageGenerator<T>(CultureInfo localCulture) : IContextedGenerator<T, ITTSMessageGeneratorContext, TTSEntry>
		where T : EarlyWarning {
		public TTSEntry Generate(T e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var stringSet = res.RootMessageStringSet;

			var sb = new StringBuilder();
			// Cancellation returns before any location is named, so a cancelled warning never
			// calls the context.
			if (e.IsCancel) {
				sb.AppendLine(stringSet.GetStringRequired("EEWCancelled"));
				return new TTSEntry(culture, stringSet.GetStringRequired("EEWTitle"), sb.ToString(), 0, "eq_d");
			}
			// When the context cannot name the point, the feed's own place name stands.
			if (!context.NameLocation(e.Latitude, e.Longitude, localCulture, ref culture, out var loc)) loc = e.PlaceName;
			// The final report picks a separate serial template, and both templates get the update
			// count as their only argument.
			sb.AppendLine(string.Format(culture, stringSet.GetStringRequired(e.IsFinal ? "EEWFinalSerial" : "EEWSerial"), e.Updates));
			sb.AppendFormat(culture, stringSet.GetStringRequired("Headline"), e.ShockTime, loc, e.Magnitude, stringSet.GetStringRequired("DefaultType"));
			// Depth is appended before the line break, so it stays on the headline's line and
			// appears only when the helper yields a value.
			if (Helpers.GetDepth(e) is float depth)
				sb.AppendFormat(culture, stringSet.GetStringRequired("HeadlineDepth"), depth);
			sb.AppendLine();
			// Epicentre intensity, where the helper yields one, gets a line of its own.
			if (Helpers.GetEpiIntensity(e) is float intensity)
				sb.AppendLine(string.Format(culture, stringSet.GetStringRequired("EpiIntensity"), intensity));
			return new TTSEntry(culture, stringSet.GetStringRequired("EEWTitle"), sb.ToString(), 0, "eq_d");
		}
	}

	public sealed class CEAEEWTTSMessageGenerator() : EEWTTSMessageGenerator<CEAEEW>(Local.Culture);
	public sealed class CWAEEWTTSMessageGenerator() : EEWTTSMessageGenerator<CWAEEW>(Local.TaiwanCulture);
	public sealed class FujianEEWTTSMessageGenerator() : EEWTTSMessageGenerator<FujianEEW>(Local.Culture);
	public sealed class ICLEEWTTSMessageGenerator() : EEWTTSMessageGenerator<ICLEEW>(Local.Culture);
	public sealed class ShakeAlertEEWTTSMessageGenerator() : EEWTTSMessageGenerator<ShakeAlertEEW>(Local.UnitedStatesCulture);
	public sealed class SichuanEEWTTSMessageGenerator() : EEWTTSMessageGenerator<SichuanEEW>(Local.Culture);
}
