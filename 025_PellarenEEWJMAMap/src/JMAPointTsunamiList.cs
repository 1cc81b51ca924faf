using Pellaren.EEW.JMA.Map.Resources;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Pellaren.EEW.JMA.Map {
	/// <summary>
	/// Where a tsunami observation station stands, in minutes of arc (degrees × 60), as the JMA
	/// code table gives it.
	/// </summary>
	public sealed record JMATsunamiPoint(float Latitude, float Longitude);

	/// <summary>
	/// The JMA tsunami observation stations (津波観測点) by station code.
	/// </summary>
	public sealed class JMAPointTsunamiList {
		/// <summary>
		/// Built on first use without locking; threads racing here may each read the data.
		/// </summary>
		private static JMAPointTsunamiList? s_instance;
		public static JMAPointTsunamiList Instance => s_instance ??= new JMAPointTsunamiList();

		public IReadOnlyDictionary<string, JMATsunamiPoint> Points { get; }

		/// <summary>
		/// Reads point_tsunami.csv: a header line, then "code,latitude,longitude" with both angles in
		/// minutes.
		/// </summary>
		private JMAPointTsunamiList() {
			var points = new Dictionary<string, JMATsunamiPoint>();
			using var reader = new StreamReader(JMAMapResources.Open("point_tsunami.csv"));
			reader.ReadLine();
			while (reader.ReadLine() is string line) {
				if (line.Length == 0) continue;
				var fields = line.Split(',');
				points[fields[0]] = new(float.Parse(fields[1], CultureInfo.InvariantCulture), float.Parse(fields[2], CultureInfo.InvariantCulture));
			}
			Points = points;
		}
	}
}
