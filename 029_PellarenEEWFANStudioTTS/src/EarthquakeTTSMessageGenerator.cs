/*
 * Builds the spoken entry for an earthquake report from one of several feeds, and each sealed
 * subclass fixes the culture in which the context names coordinates. The feed's place name is
 * first split by CENCHelpers into a bare location and an affix. When the affix is present it
 * replaces the default type in the headline. The title line and the entry title come from the same
 * resource string. The headline carries an optional depth.
 */
using System.Globalization;
using System.Text;
using Pellaren.Common.Compat;
using Pellaren.EEW.CENC;
using Pellaren.EEW.FANStudio.Model;
using Pellaren.EEW.TTS;

namespace Pellaren.EEW.FANStudio.TTS {
	/// <summary>
	/// Speaks an earthquake report of the feed; the sources differ only in the culture of their
	/// place names.
	/// </summary>
	public abstract class EarthquakeTTSMessageGenerator<T>(CultureInfo localCulture) : IContextedGenerator<T, ITTSMessageGeneratorContext, TTSEntry>
		where T : GeneralEarthquake {
		public TTSEntry Generate(T e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e, nameof(e));
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var stringSet = res.RootMessageStringSet;

			// The split runs with the caller's culture, before the context may change it, and its
			// location is used only when the context names nothing.
			var location = CENCHelpers.ExtractLocationAffixes(e.PlaceName, out var affix, culture);
			// The source's own place name is spoken when the point cannot be named.
			if (!context.NameLocation(e.Latitude, e.Longitude, localCulture, ref culture, out var loc)) loc = location;
			var sb = new StringBuilder();
			sb.AppendLine(stringSet.GetStringRequired("EarthquakeTitle"));
			// Headline arguments are time, place, magnitude and type, and a null affix means the
			// default type string.
			sb.AppendFormat(culture, stringSet.GetStringRequired("Headline"), e.ShockTime, loc, e.Magnitude, affix ?? stringSet.GetStringRequired("DefaultType"));
			// A null depth leaves the headline without a depth clause.
			if (e.Depth is float depth)
				sb.AppendFormat(culture, stringSet.GetStringRequired("HeadlineDepth"), depth);
			sb.AppendLine();
			// Every report here gets priority 0 and the eq_d sound.
			return new TTSEntry(culture, stringSet.GetStringRequired("EarthquakeTitle"), sb.ToString(), 0, "eq_d");
		}
	}

	public sealed class BeijingEarthquakeTTSMessageGenerator() : EarthquakeTTSMessageGenerator<BeijingEarthquake>(Local.Culture);
	public sealed class CENCEarthquakeTTSMessageGenerator() : EarthquakeTTSMessageGenerator<CENCEarthquake>(Local.Culture);
	public sealed class FSSNEarthquakeTTSMessageGenerator() : EarthquakeTTSMessageGenerator<FSSNEarthquake>(Local.Culture);
	public sealed class GuangxiEarthquakeTTSMessageGenerator() : EarthquakeTTSMessageGenerator<GuangxiEarthquake>(Local.Culture);
	public sealed class HKOEarthquakeTTSMessageGenerator() : EarthquakeTTSMessageGenerator<HKOEarthquake>(Local.HongKongCulture);
	public sealed class KMAEarthquakeTTSMessageGenerator() : EarthquakeTTSMessageGenerator<KMAEarthquake>(Local.SouthKoreaCulture);
	public sealed class NingxiaEarthquakeTTSMessageGenerator() : EarthquakeTTSMessageGenerator<NingxiaEarthquake>(Local.Culture);
	public sealed class ShanxiEarthquakeTTSMessageGenerator() : EarthquakeTTSMessageGenerator<ShanxiEarthquake>(Local.Culture);
}
