using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Wolfx.Model {
	/// <summary>
	/// 気象庁緊急地震速報 (jma_eew), read from the JMA code telegram the feed passes on as
	/// "OriginalText" (the 高度利用者向け緊急地震速報 code format):
	/// <code>
	/// aa bb nn yymmddhhmmss Cnf yymmddhhmmss NDnnnnnnnnnnnnnn NCNann JD… JN…
	/// kkk Nddd Edddd hhh mm ss RKn1n2n3n4n5 RTn1n2n3n4n5 RCn1n2n3n4n5 EBI {fff Se1e2e3e4 hhmmss y1y2}… 9999=
	/// </code>
	/// The fields are separated by spaces or line breaks; "/" marks a value that is unknown or
	/// not set. Times are Japan time.
	/// </summary>
	public sealed class JMAEEW {
		[JsonConstructor]
		public JMAEEW(string originalText) {
			OriginalText = originalText;
			var t = originalText?.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries) ?? [];
			if (t.Length < 6) throw new FormatException("The telegram has no header.");
			Type = (JMAEEWType)int.Parse(t[0], CultureInfo.InvariantCulture);
			PublishingOffice = (JMAEEWPublishingOffice)int.Parse(t[1], CultureInfo.InvariantCulture);
			DateTime = ParseTime(t[3]);
			OriginTime = ParseTime(t[5]);

			// The forecast part begins at its earthquake id; a warning telegram puts its own part,
			// with its own id, before it.
			var i = Array.FindLastIndex(t, s => s.StartsWith("ND", StringComparison.Ordinal));
			if (i < 0 || i + 1 >= t.Length || !t[i + 1].StartsWith("NCN", StringComparison.Ordinal) || t[i + 1].Length < 6)
				throw new FormatException("The telegram has no earthquake id and serial.");
			EventId = t[i][2..];
			SerialType = t[i + 1][3] is var a and >= '0' and <= '9' ? (JMAEEWSerialType)(a - '0') : null;
			Serial = ParseSerial(t[i + 1].AsSpan(4, 2));
			Status = t[2] switch {
				"01" => JMAEEWStatus.Training,
				"10" => JMAEEWStatus.Cancelled,
				"11" => JMAEEWStatus.TrainingCancelled,
				"20" => JMAEEWStatus.Reference,
				"30" => JMAEEWStatus.Test,
				_ when Type is JMAEEWType.Cancellation => JMAEEWStatus.Cancelled,
				_ => SerialType is JMAEEWSerialType.Final or JMAEEWSerialType.FinalCorrection ? JMAEEWStatus.Final : JMAEEWStatus.Normal,
			};

			// A cancellation ends after the JD and JN fields.
			string? Field(int k) => i + k < t.Length && !t[i + k].StartsWith("9999", StringComparison.Ordinal) ? t[i + k] : null;
			HypocenterCode = Field(4) ?? "///";
			Latitude = ParseCoordinate(Field(5));
			Longitude = ParseCoordinate(Field(6));
			Depth = int.TryParse(Field(7), NumberStyles.None, CultureInfo.InvariantCulture, out var depth) ? depth : null;
			Magnitude = int.TryParse(Field(8), NumberStyles.None, CultureInfo.InvariantCulture, out var m) ? m / 10f : null;
			MaxIntensity = ParseIntensity(Field(9));
			if (Field(10) is { Length: 7 } rk && rk.StartsWith("RK", StringComparison.Ordinal)) {
				// 0 and "/" both mean the accuracy is unknown.
				HypocenterAccuracy = rk[2] is >= '1' and <= '9' ? (JMAEEWHypocenterAccuracy)(rk[2] - '0') : null;
				DepthAccuracy = rk[3] is >= '1' and <= '9' ? (JMAEEWHypocenterAccuracy)(rk[3] - '0') : null;
				MagnitudeAccuracy = rk[4] is >= '1' and <= '9' ? (JMAEEWMagnitudeAccuracy)(rk[4] - '0') : null;
			}
			if (Field(11) is { Length: 7 } rt && rt.StartsWith("RT", StringComparison.Ordinal)) {
				LandOrSea = rt[2] is >= '0' and <= '9' ? (JMAEEWLandOrSea)(rt[2] - '0') : null;
				ForecastType = rt[3] is >= '0' and <= '9' ? (JMAEEWForecastType)(rt[3] - '0') : null;
				ForecastMethod = rt[4] is >= '0' and <= '9' ? (JMAEEWForecastMethod)(rt[4] - '0') : null;
			}
			if (Field(12) is { Length: 7 } rc && rc.StartsWith("RC", StringComparison.Ordinal)) {
				MaxIntensityChange = rc[2] is >= '0' and <= '9' ? (JMAEEWMaxIntensityChange)(rc[2] - '0') : null;
				MaxIntensityChangeReason = rc[3] is >= '0' and <= '9' ? (JMAEEWMaxIntensityChangeReason)(rc[3] - '0') : null;
			}

			// Each area is four fields: its code, S and the intensity range (the highest first,
			// then the lowest or "//" for "or more"), the arrival time, and its warning and
			// arrival flags.
			var areas = new List<JMAEEWForecastArea>();
			if (Field(13) == "EBI") {
				for (var k = 14; Field(k + 3) is not null && Field(k) is { Length: 3 } code && Field(k + 1) is { Length: 5 } s && s[0] == 'S'; k += 4)
					areas.Add(new(code, ParseIntensity(s[1..3])));
			}
			ForecastAreas = areas;
		}

		public string OriginalText { get; }
		public JMAEEWType Type { get; }
		public JMAEEWPublishingOffice PublishingOffice { get; }
		public JMAEEWStatus Status { get; }
		/// <summary>
		/// When the telegram was issued.
		/// </summary>
		public DateTime DateTime { get; }
		/// <summary>
		/// When the earthquake occurred or was detected.
		/// </summary>
		public DateTime OriginTime { get; }
		public string EventId { get; }
		public JMAEEWSerialType? SerialType { get; }
		public int? Serial { get; }
		/// <summary>
		/// The JMA code of the epicentre's area (震央地名コード), "///" when unknown.
		/// </summary>
		public string HypocenterCode { get; }
		public float? Latitude { get; }
		public float? Longitude { get; }
		public int? Depth { get; }
		public float? Magnitude { get; }
		/// <summary>
		/// "1" to "4", "5-", "5+", "6-", "6+" or "7"; null when unknown.
		/// </summary>
		public string? MaxIntensity { get; }
		public JMAEEWHypocenterAccuracy? HypocenterAccuracy { get; }
		public JMAEEWHypocenterAccuracy? DepthAccuracy { get; }
		public JMAEEWMagnitudeAccuracy? MagnitudeAccuracy { get; }
		public JMAEEWLandOrSea? LandOrSea { get; }
		public JMAEEWForecastType? ForecastType { get; }
		public JMAEEWForecastMethod? ForecastMethod { get; }
		public JMAEEWMaxIntensityChange? MaxIntensityChange { get; }
		public JMAEEWMaxIntensityChangeReason? MaxIntensityChangeReason { get; }
		public IReadOnlyCollection<JMAEEWForecastArea> ForecastAreas { get; }

		/// <summary>
		/// yymmddhhmmss.
		/// </summary>
		private static DateTime ParseTime(string s) =>
			DateTime.ParseExact(s, "yyMMddHHmmss", CultureInfo.InvariantCulture);

		/// <summary>
		/// Two digits; from 100 on the tens are a letter, A0 being 100.
		/// </summary>
		private static int? ParseSerial(ReadOnlySpan<char> s) => s switch {
			[>= '0' and <= '9', >= '0' and <= '9'] => (s[0] - '0') * 10 + s[1] - '0',
			[>= 'A' and <= 'Z', >= '0' and <= '9'] => (s[0] - 'A' + 10) * 10 + s[1] - '0',
			_ => null,
		};

		/// <summary>
		/// N376 is 37.6° north, E1372 137.2° east.
		/// </summary>
		private static float? ParseCoordinate(string? s) =>
			s is { Length: > 1 } && int.TryParse(s.AsSpan(1), NumberStyles.None, CultureInfo.InvariantCulture, out var v)
				? (s[0] is 'S' or 'W' ? -v : v) / 10f
				: null;

		/// <summary>
		/// 01 to 04 and 07 are the intensities 1 to 4 and 7; 5-, 5+, 6- and 6+ stand as written.
		/// </summary>
		private static string? ParseIntensity(string? s) => s switch {
			"01" or "02" or "03" or "04" or "07" => s[1..],
			"5-" or "5+" or "6-" or "6+" => s,
			_ => null,
		};
	}

	/// <summary>
	/// An area of the forecast (EBI): its JMA area code (緊急地震速報／地方予報区, three digits) and
	/// the highest intensity forecast there, null when unknown.
	/// </summary>
	public sealed record class JMAEEWForecastArea(string Code, string? MaxIntensity);

	/// <summary>
	/// The kind of telegram (電文種別).
	/// </summary>
	public enum JMAEEWType {
		/// <summary>The highest intensity only (level method).</summary>
		MaxIntensityOnly = 35,
		/// <summary>Magnitude, intensities and arrival times from the B-Δ or territory method.</summary>
		Territory = 36,
		/// <summary>Magnitude, intensities and arrival times from the grid search or EPOS.</summary>
		GridSearch = 37,
		Cancellation = 39,
	}

	/// <summary>
	/// The issuing office (発信官署).
	/// </summary>
	public enum JMAEEWPublishingOffice {
		Sapporo = 1,
		Sendai = 2,
		Tokyo = 3,
		Osaka = 4,
		Fukuoka = 5,
		Okinawa = 6,
	}

	/// <summary>
	/// What the telegram is (訓練等の識別符), with a normal telegram's last report as Final.
	/// </summary>
	public enum JMAEEWStatus {
		Normal,
		Final,
		Training,
		Cancelled,
		TrainingCancelled,
		Reference,
		Test,
	}

	/// <summary>
	/// How the report stands among the event's reports (発表状況).
	/// </summary>
	public enum JMAEEWSerialType {
		Normal = 0,
		Correction = 6,
		CancellationCorrection = 7,
		FinalCorrection = 8,
		Final = 9,
	}

	/// <summary>
	/// How the epicentre (or the depth) was found (震央・深さの確からしさ).
	/// </summary>
	public enum JMAEEWHypocenterAccuracy {
		/// <summary>
		/// P or S wave level exceeded, one station, or an assumed hypocentre: its place is not
		/// really known.
		/// </summary>
		Unknown = 1,
		IPFTwoStations = 2,
		IPFThreeOrFourStations = 3,
		IPFFiveStations = 4,
		NIEDFewStations = 5,
		NIED = 6,
		EPOSSea = 7,
		EPOSLand = 8,
	}

	/// <summary>
	/// How the magnitude was found (マグニチュードの確からしさ).
	/// </summary>
	public enum JMAEEWMagnitudeAccuracy {
		NIED = 2,
		PPhase = 3,
		PAndAllPhases = 4,
		AllPhases = 5,
		EPOS = 6,
		LevelExceeded = 8,
	}

	public enum JMAEEWLandOrSea {
		Land = 0,
		Sea = 1,
	}

	/// <summary>
	/// Whether the telegram includes a warning (警報の判別).
	/// </summary>
	public enum JMAEEWForecastType {
		Forecast = 0,
		Warning = 1,
	}

	/// <summary>
	/// How the intensities were forecast: from the hypocentre, from the shaking observed nearby
	/// (PLUM), or both.
	/// </summary>
	public enum JMAEEWForecastMethod {
		Hypocenter = 0,
		PLUM = 1,
		Both = 2,
	}

	/// <summary>
	/// How the highest intensity changed since the last report (最大予測震度の変化).
	/// </summary>
	public enum JMAEEWMaxIntensityChange {
		None = 0,
		Increased = 1,
		Decreased = 2,
	}

	/// <summary>
	/// Why it changed (最大予測震度の変化の理由).
	/// </summary>
	public enum JMAEEWMaxIntensityChangeReason {
		None = 0,
		Magnitude = 1,
		Epicenter = 2,
		MagnitudeAndEpicenter = 3,
		Depth = 4,
		PLUM = 9,
	}
}
