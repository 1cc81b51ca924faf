/*
 * Builds the spoken JMA early warning: an optional status line, then either the cancelled notice
 * or the serial, headline, depth and maximum intensity. The place is the context's name for the
 * point, else JMA's area name for the hypocentre code, else an unknown-location string.
 */
using System.Globalization;
using System.Text;
using Pellaren.Common.Compat;
using Pellaren.EEW.JMA;
using Pellaren.EEW.TTS;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx.TTS {
	/// <summary>
	/// Speaks a JMA early warning, or its cancellation; a training, reference or test telegram is
	/// announced as such first.
	/// </summary>
	public sealed class JMAEEWTTSMessageGenerator : IContextedGenerator<JMAEEW, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(JMAEEW e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var stringSet = res.RootMessageStringSet;

			// A warning forecast gets its own title; every other forecast type shares the plain
			// one.
			var title = stringSet.GetStringRequired(e.ForecastType is JMAEEWForecastType.Warning ? "EEWWarningTitle" : "EEWTitle");
			var sb = new StringBuilder();
			// Only a status that has an entry in JMAStatus adds a line.
			if (stringSet.GetStringSetRequired("JMAStatus").GetString(e.Status.ToString()) is string status)
				sb.AppendLine(status);
			// A cancellation ends here with just the status line and the cancelled notice, so none
			// of the quake's fields are read.
			if (e.Type is JMAEEWType.Cancellation || e.Status is JMAEEWStatus.Cancelled or JMAEEWStatus.TrainingCancelled) {
				sb.AppendLine(stringSet.GetStringRequired("EEWCancelled"));
				return new TTSEntry(culture, title, sb.ToString(), 0, "eq_d");
			}
			// Unless the point is named, JMA's name of the epicentre's area is spoken.
			string? loc = null;
			// When NameLocation fails, its out value is overwritten by the area lookup, so it
			// never reaches the message.
			if (e is not { Latitude: float lat, Longitude: float lon } || !context.NameLocation(lat, lon, Local.JapanCulture, ref culture, out loc)) {
				using var names = JMAMessages.AreaEpicenter(Local.JapanCulture);
				loc = names.RootMessageStringSet.GetStringOrDefault(e.HypocenterCode, stringSet.GetStringRequired("UnknownLocation"));
			}
			if (e.Serial is int serial)
				sb.AppendLine(string.Format(culture, stringSet.GetStringRequired(e.Status is JMAEEWStatus.Final ? "EEWFinalSerial" : "EEWSerial"), serial));
			// Without a magnitude, a shorter headline with only the time and place is used.
			if (e.Magnitude is float magnitude)
				sb.AppendFormat(culture, stringSet.GetStringRequired("Headline"), e.OriginTime, loc, magnitude, stringSet.GetStringRequired("DefaultType"));
			else
				sb.AppendFormat(culture, stringSet.GetStringRequired("HeadlineNoMagnitude"), e.OriginTime, loc);
			if (e.Depth is int depth)
				sb.AppendFormat(culture, stringSet.GetStringRequired("HeadlineDepth"), depth);
			sb.AppendLine();
			if (e.MaxIntensity is string intensity)
				sb.AppendLine(string.Format(culture, stringSet.GetStringRequired("MaxIntensity"), EEWTTSMessages.SpokenIntensity(stringSet, intensity)));
			return new TTSEntry(culture, title, sb.ToString(), 0, "eq_d");
		}
	}
}
