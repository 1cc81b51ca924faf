using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Pellaren.EEW.JMA.Map {
	/// <summary>
	/// A seismic intensity station: its prefecture, forecast area and city, where it stands and who
	/// runs it.
	/// </summary>
	public sealed record JMASeisStation(
		[property: JsonPropertyName("pref")] JMASeisCodedLocation<int> Prefecture,
		[property: JsonPropertyName("area")] JMASeisCodedLocation<string> Area,
		[property: JsonPropertyName("city")] JMASeisCodedLocation<string> City,
		string Code,
		string Name,
		string Furigana,
		[property: JsonPropertyName("lat")] JsonElement RawLatitude,
		[property: JsonPropertyName("lon")] JsonElement RawLongitude,
		[property: JsonPropertyName("affi")] string Affiliation
	) : JMASeisCodedLocation<string>(Code, Name, Furigana) {
		/// <summary>
		/// The latitude in degrees; the data may write it as a number or as a string.
		/// </summary>
		public float Latitude => ToSingle(RawLatitude);
		/// <summary>
		/// The longitude in degrees; the data may write it as a number or as a string.
		/// </summary>
		public float Longitude => ToSingle(RawLongitude);

		private static float ToSingle(JsonElement e) => e.ValueKind == JsonValueKind.String
			? float.Parse(e.GetString()!, CultureInfo.InvariantCulture)
			: e.GetSingle();
	}
}
