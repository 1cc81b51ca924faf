using System;
using System.Globalization;
using System.Text;
using Pellaren.EEW.CENC;
using Pellaren.EEW.TTS;

namespace Pellaren.EEW.Wolfx.TTS;

/// <summary>
/// What the spoken Chinese-language warnings (mainland and Taiwan) share: the report's serial,
/// then when, where and how strong. The place is named from its point, or else by the source's
/// own place name.
/// </summary>
internal static class EEWTTSMessages {
	public static TTSEntry Create(
		IMessageStringSet res, ITTSMessageGeneratorContext context, CultureInfo culture, CultureInfo localCulture,
		int reportNum, bool isFinal, DateTime originTime, string hypocenter, float latitude, float longitude,
		float magnitude, float? depth, string? intensity
	) {
		var location = CENCHelpers.ExtractLocationAffixes(hypocenter, out var affix, culture);
		if (!context.NameLocation(latitude, longitude, localCulture, ref culture, out var loc)) loc = location;
		var sb = new StringBuilder();
		sb.AppendLine(string.Format(culture, res.GetStringRequired(isFinal ? "EEWFinalSerial" : "EEWSerial"), reportNum));
		sb.AppendFormat(culture, res.GetStringRequired("Headline"), originTime, loc, magnitude, affix ?? res.GetStringRequired("DefaultType"));
		if (depth is float d)
			sb.AppendFormat(culture, res.GetStringRequired("HeadlineDepth"), d);
		sb.AppendLine();
		if (intensity is not null)
			sb.AppendLine(string.Format(culture, res.GetStringRequired("MaxIntensity"), SpokenIntensity(res, intensity)));
		return new TTSEntry(culture, res.GetStringRequired("EEWTitle"), sb.ToString(), 0, "eq_d");
	}

	/// <summary>
	/// Intensities written with a sign or a kanji ("5-", "5弱") are spoken in words.
	/// </summary>
	public static string SpokenIntensity(IMessageStringSet res, string intensity) =>
		res.GetStringSetRequired("Intensities").GetStringOrDefault(intensity, intensity);

	public static TTSEntry Cancelled(IMessageStringSet res, CultureInfo culture) =>
		new(culture, res.GetStringRequired("EEWTitle"), res.GetStringRequired("EEWCancelled") + Environment.NewLine, 0, "eq_d");
}
