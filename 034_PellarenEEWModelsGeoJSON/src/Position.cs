using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Models.GeoJSON {
	/// <summary>
	/// A GeoJSON position, in degrees. In JSON it is an array with the longitude first:
	/// [lon, lat] or [lon, lat, alt]; <see cref="PositionConverter"/> reads and writes that form.
	/// </summary>
	public struct Position {
		public double Longitude { get; set; }
		public double Latitude { get; set; }
		public double? Altitude { get; set; }
	}

	/// <summary>
	/// Reads and writes a <see cref="Position"/> as a GeoJSON array. Elements after the altitude,
	/// which GeoJSON allows, are skipped when read.
	/// </summary>
	public sealed class PositionConverter : JsonConverter<Position> {
		public override Position Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) {
			if (reader.TokenType != JsonTokenType.StartArray) throw new JsonException("A GeoJSON position must be an array.");
			var position = new Position { Longitude = ReadNumber(ref reader), Latitude = ReadNumber(ref reader) };
			if (reader.Read() && reader.TokenType == JsonTokenType.Number) {
				position.Altitude = reader.GetDouble();
				reader.Read();
			}
			while (reader.TokenType != JsonTokenType.EndArray) {
				reader.Skip();
				reader.Read();
			}
			return position;
		}

		private static double ReadNumber(ref Utf8JsonReader reader) {
			if (!reader.Read() || reader.TokenType != JsonTokenType.Number) throw new JsonException("A GeoJSON position needs a longitude and a latitude.");
			return reader.GetDouble();
		}

		public override void Write(Utf8JsonWriter writer, Position value, JsonSerializerOptions options) {
			writer.WriteStartArray();
			writer.WriteNumberValue(value.Longitude);
			writer.WriteNumberValue(value.Latitude);
			if (value.Altitude is double altitude) writer.WriteNumberValue(altitude);
			writer.WriteEndArray();
		}
	}
}
