using System;
using System.Globalization;
using System.Text;
using Pellaren.Common.Compat;
using Pellaren.EEW.CENC;
using Pellaren.EEW.TTS;
using Pellaren.EEW.Wolfx.Model;

namespace Pellaren.EEW.Wolfx.TTS {
	/// <summary>
	/// Speaks an earthquake of CENC's list, saying whether it was determined automatically or
	/// reviewed.
	/// </summary>
	public sealed class CENCEarthquakeTTSMessageGenerator : IContextedGenerator<CENCEarthquake, ITTSMessageGeneratorContext, TTSEntry> {
		/// <summary>
		/// Whether CENC's own place name is spoken rather than a name of the point.
		/// </summary>
		public bool UseRawLocationName { get; set; }

		public TTSEntry Generate(CENCEarthquake e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var stringSet = res.RootMessageStringSet;

			var location = CENCHelpers.ExtractLocationAffixes(e.Location, out var affix, culture);
			// The feed writes its numbers as text.
			if (UseRawLocationName
				|| !float.TryParse(e.Latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
				|| !float.TryParse(e.Longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out var lon)
				|| !context.NameLocation(lat, lon, Local.Culture, ref culture, out var loc)
			) loc = location;
			var title = stringSet.GetStringRequired(e.Type == "reviewed" ? "EarthquakeTitle" : "AutomaticEarthquakeTitle");
			var sb = new StringBuilder();
			sb.AppendLine(title);
			var magnitude = float.TryParse(e.Magnitude, NumberStyles.Float, CultureInfo.InvariantCulture, out var m) ? m : float.NaN;
			sb.AppendFormat(culture, stringSet.GetStringRequired("Headline"), e.Time, loc, magnitude, affix ?? stringSet.GetStringRequired("DefaultType"));
			if (float.TryParse(e.Depth, NumberStyles.Float, CultureInfo.InvariantCulture, out var depth))
				sb.AppendFormat(culture, stringSet.GetStringRequired("HeadlineDepth"), depth);
			sb.AppendLine();
			return new TTSEntry(culture, title, sb.ToString(), 0, "eq_d");
		}
	}
}
