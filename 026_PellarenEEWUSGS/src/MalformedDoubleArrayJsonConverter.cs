using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.USGS {
	/// <summary>
	/// Reads a number array that may come as a string holding the array: ShakeMap writes the
	/// "bbox" of a contour file without contours as "[lon, lat, lon, lat]". Writes a plain array.
	/// </summary>
	public sealed class MalformedDoubleArrayJsonConverter : JsonConverter<double[]> {
		public override double[] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) {
			if (reader.TokenType != JsonTokenType.String) return ReadArray(ref reader);
			var inner = new Utf8JsonReader(Encoding.UTF8.GetBytes(reader.GetString()!));
			inner.Read();
			return ReadArray(ref inner);
		}

		private static double[] ReadArray(ref Utf8JsonReader reader) {
			if (reader.TokenType != JsonTokenType.StartArray) throw new JsonException("Not a number array.");
			var values = new List<double>();
			while (reader.Read() && reader.TokenType != JsonTokenType.EndArray) values.Add(reader.GetDouble());
			return [.. values];
		}

		public override void Write(Utf8JsonWriter writer, double[] value, JsonSerializerOptions options) {
			writer.WriteStartArray();
			foreach (var v in value) writer.WriteNumberValue(v);
			writer.WriteEndArray();
		}
	}
}
