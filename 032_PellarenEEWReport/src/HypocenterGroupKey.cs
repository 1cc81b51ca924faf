namespace Pellaren.EEW.Report {
	/// <summary>
	/// Groups reports of one earthquake from different sources: keys sort by origin time, and two
	/// keys match when their origin times lie within <see cref="MaxTimeDifference"/> and their
	/// epicentres within <see cref="MaxDistanceKm"/>.
	/// </summary>
	public sealed record HypocenterGroupKey(double Latitude, double Longitude, DateTime UtcOriginTime, float Magnitude, float? Depth) : ISortableReportGroupKey {
		public static readonly TimeSpan MaxTimeDifference = TimeSpan.FromSeconds(90);
		public const double MaxDistanceKm = 300;
		private const double EarthRadiusKm = 6371;

		public int CompareTo(ISortableReportGroupKey? other) =>
			other is HypocenterGroupKey k ? UtcOriginTime.CompareTo(k.UtcOriginTime) : 1;

		public bool PreMatch(ISortableReportGroupKey other) =>
			other is HypocenterGroupKey k && (UtcOriginTime - k.UtcOriginTime).Duration() <= MaxTimeDifference;

		public bool Match(ISortableReportGroupKey other) =>
			PreMatch(other) && other is HypocenterGroupKey k && DistanceKm(k) <= MaxDistanceKm;

		/// <summary>
		/// The great-circle distance between the two epicentres (haversine).
		/// </summary>
		private double DistanceKm(HypocenterGroupKey k) {
			const double radiansPerDegree = Math.PI / 180;
			var dLat = (k.Latitude - Latitude) * radiansPerDegree;
			var dLon = (k.Longitude - Longitude) * radiansPerDegree;
			var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Latitude * radiansPerDegree) * Math.Cos(k.Latitude * radiansPerDegree) * Math.Pow(Math.Sin(dLon / 2), 2);
			return 2 * EarthRadiusKm * Math.Asin(Math.Sqrt(a));
		}
	}
}
