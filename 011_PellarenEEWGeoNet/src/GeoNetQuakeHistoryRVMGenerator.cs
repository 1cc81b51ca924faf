using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW.GeoNet.Model;
using Pellaren.EEW.Models.GeoJSON;
using Pellaren.EEW.Report;

namespace Pellaren.EEW.GeoNet {
	/// <summary>
	/// One entry of a quake's location history, reported like the quake itself and grouped with it.
	/// </summary>
	public class GeoNetQuakeHistoryRVMGenerator : IContextedGenerator<Feature<GeoNetQuakeHistory>, IRVMGeneratorContext, ReportViewModel> {
		public ReportViewModel Generate(Feature<GeoNetQuakeHistory> e, IRVMGeneratorContext ctx, ref CultureInfo culture) {
			ThrowHelper.ThrowIfNull(e);
			return GeoNetQuakeRVMGenerator.Generate(e.Properties, e.Geometry as Point, "QuakeHistoryTitle", ctx, ref culture);
		}
	}
}
