using System.Globalization;
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.TTS;
using Pellaren.EEW.Models.GeoJSON;

namespace Pellaren.EEW.GeoNet.TTS {
	/// <summary>
	/// One entry of a quake's location history, spoken like the quake under its own title.
	/// </summary>
	public class GeoNetQuakeHistoryTTSMessageGenerator : IContextedGenerator<Feature<GeoNetQuakeHistory>, ITTSMessageGeneratorContext, TTSEntry> {
		public TTSEntry Generate(Feature<GeoNetQuakeHistory> e, ITTSMessageGeneratorContext context, ref CultureInfo culture) {
			Common.Compat.ThrowHelper.ThrowIfNull(e, nameof(e));
			return GeoNetQuakeTTSMessageGenerator.Generate(e.Properties, e.Geometry as Point, "QuakeHistoryTitle", context, ref culture);
		}
	}
}
