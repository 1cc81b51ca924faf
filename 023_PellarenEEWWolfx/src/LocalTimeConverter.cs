using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.Wolfx;

/// <summary>
/// Reads the feed's times, local clock times written "2026-07-18 13:47:20", as times of
/// unspecified kind; each model's source says which zone they are in.
/// </summary>
internal sealed class LocalTimeConverter : JsonConverter<DateTime> {
	private const string Format = "yyyy-MM-dd HH:mm:ss";

	public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
		DateTime.TryParseExact(reader.GetString(), Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var time)
			? time
			: throw new JsonException($"Not a time of the form {Format}.");

	public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options) =>
		writer.WriteStringValue(value.ToString(Format, CultureInfo.InvariantCulture));
}
