using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData.Model {
	/// <summary>
	/// A tsunami report (E-A0014-001).
	/// </summary>
	public record Tsunami(
		string ReportColor,
		string ReportContent,
		string ReportNo,
		string ReportType,
		DateTimeOffset IssueTime,
		ValidTime ValidTime,
		int TsunamiNo,
		string Web,
		EarthquakeInfo EarthquakeInfo,
		TsunamiWave TsunamiWave
	) : CWAReport(ReportType, ReportColor, ReportContent, IssueTime, ValidTime, Web);

	public record TsunamiWave(
		[property: JsonPropertyName("WarningArea")] WarningArea[] WarningAreas,
		[property: JsonPropertyName("TsuStation")] TsuStation[] TsuStations
	);

	/// <summary>
	/// A coastal area's forecast: the wave height class (e.g. "1至3公尺") and arrival time.
	/// </summary>
	public record WarningArea(
		string AreaColor,
		string AreaDesc,
		string AreaName,
		DateTimeOffset ArrivalTime,
		string InfoStatus,
		string WaveHeight
	);

	/// <summary>
	/// A tide station's observation.
	/// </summary>
	public record TsuStation(
		DateTimeOffset ArrivalTime,
		string InfoStatus,
		string StationID,
		string StationName,
		float StationLatitude,
		float StationLongitude,
		string WaveHeight
	);
}
