using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.TTS;

namespace Pellaren.EEW.GeoNet.TTS {
	/// <summary>
	/// Speaks the magnitude, and the station that recorded the strongest shaking: its MMI, its
	/// distance from the epicentre and its peak horizontal acceleration in gal.
	/// </summary>
	public class GeoNetStrongTTSMessageGenerator : IContextedGenerator<GeoNetStrong, ITTSMessageGeneratorContext, TTSEntry> {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TTSEntry Generate(GeoNetStrong e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			using var res = new LocalizedResource("", ref culture);
			var stringSet = res.RootMessageStringSet;
			var title = stringSet.GetStringRequired("StrongTitle");
			var sb = new StringBuilder();
			sb.AppendLine(title);
			sb.AppendLine(string.Format(culture, stringSet.GetStringRequired("StrongHeadline"), e.Metadata.Magnitude));
			// Of the stations with the highest MMI, the one with the strongest acceleration.
			var top = e.Features.Select(f => f.Properties).MaxBy(s => (s.MMI, s.PGA_H));
			if (top != null)
				sb.AppendLine(string.Format(culture, stringSet.GetStringRequired("StrongStation"), top.MMI, top.Name, top.Distance, top.PGA_H * GeoNetStrongRVMGenerator.GalPerPercentG));
			return new TTSEntry(culture, title, sb.ToString(), 0, "eq_d");
		}
	}
}
