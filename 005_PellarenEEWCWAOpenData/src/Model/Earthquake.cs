using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData.Model {
	/// <summary>
	/// An earthquake report (E-A0015-001 numbered, E-A0016-001 small-area).
	/// </summary>
	public record Earthquake(
		int EarthquakeNo,
		string ReportType,
		string ReportColor,
		string ReportContent,
		string ReportImageURI,
		string ReportRemark,
		DateTimeOffset IssueTime,
		ValidTime ValidTime,
		string Web,
		string ShakemapImageURI,
		EarthquakeInfo EarthquakeInfo,
		Intensity Intensity
	) : CWAReport(ReportType, ReportColor, ReportContent, IssueTime, ValidTime, Web);

	public record Intensity(
		[property: JsonPropertyName("ShakingArea")] ShakingArea[] ShakingAreas
	);

	public record ShakingArea(
		string AreaDesc,
		string CountyName,
		string InfoStatus,
		string AreaIntensity,
		[property: JsonPropertyName("EqStation")] EqStation[] EqStations
	);

	/// <summary>
	/// A station's record. The ground motion keys are lower case in the feed.
	/// </summary>
	public record EqStation(
		[property: JsonPropertyName("pga")] GroundMotionVector PGA,
		[property: JsonPropertyName("pgv")] GroundMotionVector PGV,
		string StationName,
		string StationID,
		string InfoStatus,
		float BackAzimuth,
		float EpicenterDistance,
		string SeismicIntensity,
		float StationLatitude,
		float StationLongitude,
		string WaveImageURI
	);

	/// <summary>
	/// Peak ground acceleration (gal) or velocity (kine) by component; IntScaleValue is the
	/// value the intensity scale is read from.
	/// </summary>
	public record GroundMotionVector(
		[property: JsonPropertyName("unit")] string Unit,
		float EWComponent,
		float NSComponent,
		float VComponent,
		float IntScaleValue
	);
}
