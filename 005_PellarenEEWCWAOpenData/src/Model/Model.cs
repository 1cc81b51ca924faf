/*
 * These init-only types mirror the earthquake API's JSON reply, and System.Text.Json fills them
 * through SerializerContext, which registers CWAResult. Data runs from CWAResult through
 * CWARecords to Earthquake. Each Earthquake splits into EarthquakeInfo, with its epicenters and
 * magnitude, and Intensity, with its stations and per-axis components. Properties bind by their
 * own names unless JsonPropertyName renames them.
 */
using System;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData.Model {
	/// <summary>
	/// Success stays a string, and CWAOpenData compares it with "true" exactly, so any other value,
	/// null included, makes it throw.
	/// </summary>
	public record CWAResult(
		[property: JsonPropertyName("success")] string Success,
		[property: JsonPropertyName("records")] CWARecords Records
	);
	/// <summary>
	/// The JSON key Earthquake is singular but holds an array, while Tsunami binds by its own
	/// property name.
	/// </summary>
	public record CWARecords(
		[property: JsonPropertyName("Earthquake")] Earthquake[] Earthquakes,
		Tsunami[] Tsunami
	);
	/// <summary>
	/// Keys missing from the JSON leave defaults: null strings, zero numbers and a default
	/// DateTimeOffset.
	/// </summary>
	public class Earthquake {
		/// <summary>
		/// This is an int, so a quoted number in the JSON fails with a JsonException, which
		/// HandleReportStreamFallback catches.
		/// </summary>
		public int EarthquakeNo { get; init; }
		public string ReportType { get; init; }
		public string ReportColor { get; init; }
		public string ReportContent { get; init; }
		public string ReportImageURI { get; init; }
		public string ReportRemark { get; init; }
		public string ShakemapImageURI { get; init; }
		public DateTimeOffset IssueTime { get; init; }
		public ValidTime ValidTime { get; init; }
		public string Web { get; init; }
		public EarthquakeInfo EarthquakeInfo { get; init; }
		public Intensity Intensity { get; init; }
	}
	public class Tsunami {
		public string TsunamiNo { get; init; }
		public string ReportType { get; init; }
		public string ReportColor { get; init; }
		public string ReportContent { get; init; }
		public string ReportImageURI { get; init; }
		public string ReportRemark { get; init; }
		public string ShakemapImageURI { get; init; }
		public DateTimeOffset IssueTime { get; init; }
		public ValidTime ValidTime { get; init; }
		public string Web { get; init; }
	}

#region Raw
	public record EarthquakeInfo {
		public DateTimeOffset OriginTime { get; init; }
		public string Source { get; init; }
		public float FocalDepth { get; init; }
		public string Location { get; init; }
		/// <summary>
		/// Maps the singular Epicenter key onto an array, so one earthquake can list several
		/// epicenters.
		/// </summary>
		[JsonPropertyName("Epicenter")]
		public Epicenter[] Epicenters { get; init; }
		public EarthquakeMagnitude EarthquakeMagnitude { get; init; }
	}
	public record Epicenter {
		public string Location { get; init; }
		public float EpicenterLatitude { get; init; }
		public float EpicenterLongitude { get; init; }
	}
	public record EarthquakeMagnitude {
		public string MagnitudeType { get; init; }
		public float MagnitudeValue { get; init; }
	}
	public record Intensity {
		public string ShakingArea { get; init; }
		[JsonPropertyName("EqStation")]
		public EarthquakeStation[] EarthquakeStations { get; init; }
	}
	public record EarthquakeStation {
		public string StationName { get; init; }
		public string StationID { get; init; }
		public string InfoStatus { get; init; }
		public float BackAzimuth { get; init; }
		public float EpicenterDistance { get; init; }
		/// <summary>
		/// Name matching is case-sensitive by default, so the lowercase pga and pgv keys need these
		/// attributes, while unit below binds as spelled.
		/// </summary>
		[JsonPropertyName("pga")]
		public float Pga { get; init; }
		[JsonPropertyName("pgv")]
		public float Pgv { get; init; }
		public string SeismicIntensity { get; init; }
		public float StationLatitude { get; init; }
		public float StationLongitude { get; init; }
		public string WaveImageURI { get; init; }
		public string unit { get; init; }
		public EarthquakeStationComponent EWComponent { get; init; }
		public EarthquakeStationComponent NSComponent { get; init; }
		public EarthquakeStationComponent VComponent { get; init; }
	}
	public record EarthquakeStationComponent {
		[JsonPropertyName("pga")]
		public float Pga { get; init; }
		[JsonPropertyName("pgv")]
		public float Pgv { get; init; }
	}
	public record ValidTime {
		public string AreaDesc { get; init; }
		public string CountyName { get; init; }
	}
	public record TsunamiInfo {
		[JsonPropertyName("Location")]
		public string[] Locations { get; init; }
		public DateTimeOffset EndTime { get; init; }
		[JsonPropertyName("AreaIntensity")]
		public AreaIntensity[] AreaIntensities { get; init; }

	}
	public record AreaIntensity {
		public string AreaName { get; init; }
		public string AreaColor { get; init; }
	}
	/// <summary>
	/// Derives from Intensity, so it also binds ShakingArea and EqStation alongside the tsunami
	/// fields.
	/// </summary>
	public record TsunamiIntensityInfo : Intensity {
		[JsonPropertyName("TsunamiNo")]
		public TsunamiNumber TsunamiNumber { get; init; }
		public string TsunamiWave { get; init; }
		public string TsunamiReportRemark { get; init; }
		public string WarningArea { get; init; }
	}
	public record TsunamiNumber {
		public string ReportNo { get; init; }
	}
	/// <summary>
	/// Keeps every station field and adds the TsuStation array of arrival times and wave heights.
	/// </summary>
	public record TsunamiIntensityEarthquakeStation: EarthquakeStation {
		[JsonPropertyName("TsuStation")]
		public TsunamiIntensityEarthquakeStationDetail[] Details { get; init; }
	}
	public record TsunamiIntensityEarthquakeStationDetail {
		public DateTimeOffset ArrivalTime { get; init; }
		public float WaveHeight { get; init; }
	}
#endregion
}
