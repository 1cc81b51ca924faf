using Pellaren.EEW.JMA.Map.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.Json;

namespace Pellaren.EEW.JMA.Map {
	/// <summary>
	/// The JMA seismic intensity stations by station code, and the label points of the forecast
	/// areas by area code.
	/// </summary>
	public sealed class JMASeisStationList {
		/// <summary>
		/// Built on first use without locking; threads racing here may each read the data.
		/// </summary>
		private static JMASeisStationList? s_instance;
		public static JMASeisStationList Instance => s_instance ??= new JMASeisStationList();

		private readonly IReadOnlyDictionary<string, JMASeisStation> _stations;

		/// <summary>
		/// The forecast areas (地震情報／細分区域) by area code.
		/// </summary>
		public IReadOnlyDictionary<string, JMASeisArea> Areas { get; }

		private JMASeisStationList() {
			using (var stream = JMAMapResources.Open("seis_stations.json")) {
				var stations = JsonSerializer.Deserialize(stream, SerializerContext.Default.IReadOnlyCollectionJMASeisStation)
					?? throw new InvalidOperationException("Invalid seis_stations data.");
				_stations = stations.ToDictionary(s => s.Code);
			}
			using (var stream = JMAMapResources.Open("seis_areas.json")) {
				Areas = JsonSerializer.Deserialize(stream, SerializerContext.Default.IReadOnlyDictionaryStringJMASeisArea)
					?? throw new InvalidOperationException("Invalid seis_areas data.");
			}
		}

		/// <summary>
		/// Finds a station by its code, as the intensity reports give it.
		/// </summary>
		public bool TryGet(string code, [MaybeNullWhen(false)] out JMASeisStation station) => _stations.TryGetValue(code, out station);
	}
}
