using System;
using System.Globalization;
using System.Text.Json.Serialization;
using Pellaren.EEW.Report.CWASIE;

namespace Pellaren.EEW.CWAOpenData.Model {
	public record CWARecords(
		[property: JsonPropertyName("Earthquake")] Earthquake[] Earthquakes,
		Tsunami[] Tsunami
	);

	/// <summary>
	/// What every report of the datastore has. The earthquake reports give no issue or valid
	/// time, which then stay default and null.
	/// </summary>
	public abstract record CWAReport(
		string ReportType,
		string ReportColor,
		string ReportContent,
		DateTimeOffset IssueTime,
		ValidTime ValidTime,
		string Web
	) : IReport {
		private const string LocalFormat = "yyyy-MM-dd HH:mm:ss";

		/// <summary>
		/// Times are written as Taiwan times without an offset ("2024-12-08 03:44:49"); a time
		/// that carries its own offset keeps it.
		/// </summary>
		public static DateTimeOffset ParseOffset(string s) =>
			DateTime.TryParseExact(s, LocalFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var t)
				? new DateTimeOffset(t, Local.TimeZoneOffset)
				: DateTimeOffset.Parse(s, CultureInfo.InvariantCulture);

		public static string ToString(DateTimeOffset value) =>
			value.ToOffset(Local.TimeZoneOffset).ToString(LocalFormat, CultureInfo.InvariantCulture);
	}

	public record ValidTime(DateTimeOffset EndTime);

	public record EarthquakeInfo(
		DateTimeOffset OriginTime,
		string Source,
		float FocalDepth,
		Epicenter Epicenter,
		EarthquakeMagnitude EarthquakeMagnitude
	);

	public record Epicenter(string Location, float EpicenterLatitude, float EpicenterLongitude);

	public record EarthquakeMagnitude(string MagnitudeType, float MagnitudeValue);
}
