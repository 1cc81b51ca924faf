using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Pellaren.EEW.JMAAtom.Model {
	/// <summary>
	/// A JMA coordinate (jmx_eb:Coordinate and elements of its type, such as jmx_eb:Polygon): its
	/// text holds one or more ISO 6709 points, each "±latitude±longitude[±height]/", e.g.
	/// "+37.6+141.6-50000/" (37.6°N 141.6°E, 50 km deep) or "+3624.38+13831.23+2568/" (degrees and
	/// minutes, 2568 m high).
	/// </summary>
	public partial class Coordinate {
		[XmlAttribute("type")]
		public string? Type { get; set; }
		[XmlAttribute("description")]
		public string? Description { get; set; }
		[XmlText]
		public string? Value { get; set; }

		/// <summary>
		/// The points of the text, one coordinate each (a polygon's vertices).
		/// </summary>
		[XmlIgnore]
		public IReadOnlyList<Coordinate> Coordinates => PointRegex().Matches(Value ?? "").Select(m => new Coordinate { Value = m.Value }).ToList();

		/// <summary>
		/// The latitude in degrees of the first point; NaN when the text has none.
		/// </summary>
		[XmlIgnore]
		public double Latitude => First() is { } m ? ToDegrees(m.Groups[1].Value, 2) : double.NaN;
		/// <summary>
		/// The longitude in degrees of the first point; NaN when the text has none.
		/// </summary>
		[XmlIgnore]
		public double Longitude => First() is { } m ? ToDegrees(m.Groups[2].Value, 3) : double.NaN;
		/// <summary>
		/// The height in metres of the first point, negative below sea level (a hypocentre's depth);
		/// null when it is not given.
		/// </summary>
		[XmlIgnore]
		public double? Height => First() is { } m && m.Groups[3].Success ? double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) : null;

		private Match? First() => PointRegex().Match(Value ?? "") is { Success: true } m ? m : null;

		/// <summary>
		/// An angle of ISO 6709 whose whole degrees take the given number of digits: more integer
		/// digits than that are degrees and minutes (2 more) or degrees, minutes and seconds (4 more).
		/// </summary>
		private static double ToDegrees(string text, int degreeDigits) {
			var sign = text[0] == '-' ? -1 : 1;
			var digits = text[1..];
			var point = digits.IndexOf('.');
			var integerDigits = point < 0 ? digits.Length : point;
			var value = double.Parse(digits, CultureInfo.InvariantCulture);
			if (integerDigits > degreeDigits + 2) {
				// DDMMSS.S
				var degrees = Math.Floor(value / 10000);
				var minutes = Math.Floor(value / 100) % 100;
				value = degrees + minutes / 60 + (value - degrees * 10000 - minutes * 100) / 3600;
			}
			else if (integerDigits > degreeDigits) {
				// DDMM.M
				var degrees = Math.Floor(value / 100);
				value = degrees + (value - degrees * 100) / 60;
			}
			return sign * value;
		}

		[GeneratedRegex(@"([+-][0-9.]+)([+-][0-9.]+)([+-][0-9.]+)?/")]
		private static partial Regex PointRegex();
	}
}
