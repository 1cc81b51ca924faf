/*
 * Reads and writes DateTimeOffset JSON values as plain strings, passing each direction to
 * CWAReport.ParseOffset and CWAReport.ToString so that both use the same text format.
 */
using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.CWAOpenData {
	class NonstandardDateTimeJsonConverter : JsonConverter<DateTimeOffset> {
		public override DateTimeOffset Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) {
			return Model.CWAReport.ParseOffset(reader.GetString());
		}

		public override void Write(Utf8JsonWriter writer, DateTimeOffset value, JsonSerializerOptions options) {
			writer.WriteStringValue(Model.CWAReport.ToString(value));
		}
	}
}
