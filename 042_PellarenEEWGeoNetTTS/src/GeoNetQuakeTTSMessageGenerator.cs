using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.TTS;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.GeoNet.TTS {
	public class GeoNetQuakeTTSMessageGenerator : IContextedGenerator<Feature<GeoNetQuake>, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(Feature<GeoNetQuake> e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			return Generate(e.Properties, e.Geometry as Point, "QuakeTitle", context, ref culture);
		}

		/// <summary>
		/// Speaks the New Zealand time of the quake, where it was, its magnitude and depth, and the
		/// MMI GeoNet calculated when there is one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static TTSEntry Generate(GeoNetQuake e, Point? point, string titleKey, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			context ??= EmptyTTSMessageGeneratorContext.Instance;
			using var res = new LocalizedResource("", ref culture);
			var stringSet = res.RootMessageStringSet;
			var title = stringSet.GetStringRequired(titleKey);
			// GeoNet's locality is spoken unless the context names the epicentre in the language
			// spoken.
			var location = e.Locality;
			if (point != null && context.NameLocation(point.Coordinates.Latitude, point.Coordinates.Longitude, Local.Culture, ref culture, out var name))
				location = name;
			var sb = new StringBuilder();
			sb.AppendLine(title);
			sb.AppendFormat(culture, stringSet.GetStringRequired("Headline"), TimeZoneInfo.ConvertTime(e.Time, Local.TimeZone), location, e.Magnitude, e.Depth);
			sb.AppendLine();
			if (e.MMI > 0) sb.AppendLine(string.Format(culture, stringSet.GetStringRequired("Intensity"), e.MMI));
			return new TTSEntry(culture, title, sb.ToString(), 0, "eq_d");
		}
	}
}
