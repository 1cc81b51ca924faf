namespace Pellaren.EEW.Report {
	/// <summary>
	/// One shown property of a report: its type, caption, text and severity index.
	/// </summary>
	public class ReportViewModelProperty {
		public ReportViewModelPropertyType Type { get; }
		public string? Key { get; }
		public string Value { get; }
		public float Severity { get; }
		public string? Condition { get; set; }
		/// <summary>
		/// Lower values are more accurate and shown first.
		/// </summary>
		public int AccuracyOrder { get; set; }

		public ReportViewModelProperty(ReportViewModelPropertyType type, string? key, string value, float severity) {
			Type = type;
			Key = key;
			Value = value;
			Severity = severity;
		}

		/// <summary>
		/// The severity comes from the scheme for the raw value.
		/// </summary>
		public ReportViewModelProperty(ReportViewModelPropertyType type, string? key, string value, ISeverityScheme scheme, IConvertible raw)
			: this(type, key, value, scheme.From(type, raw)) { }
	}

	/// <summary>
	/// The type of a property, named as a ':'-separated path such as "Intensity:JMA", whose parent
	/// is "Intensity".
	/// </summary>
	public sealed record ReportViewModelPropertyType(string Name) {
		public static readonly ReportViewModelPropertyType Magnitude = "Magnitude";
		public static readonly ReportViewModelPropertyType Magnitude_Local = "Magnitude:Local";
		public static readonly ReportViewModelPropertyType Magnitude_BodyWave = "Magnitude:BodyWave";
		public static readonly ReportViewModelPropertyType Magnitude_SurfaceWave = "Magnitude:SurfaceWave";
		public static readonly ReportViewModelPropertyType Magnitude_Mantle = "Magnitude:Mantle";
		public static readonly ReportViewModelPropertyType Magnitude_Moment = "Magnitude:Moment";
		public static readonly ReportViewModelPropertyType HypocenterDepth = "HypocenterDepth";
		public static readonly ReportViewModelPropertyType TsunamiHeight = "TsunamiHeight";

		public ReportViewModelPropertyType? Parent {
			get {
				var i = Name.LastIndexOf(':');
				return i < 0 ? null : new(Name[..i]);
			}
		}

		public static implicit operator ReportViewModelPropertyType(string name) => new(name);

		public override string ToString() => Name;
	}

	/// <summary>
	/// Turns property values into a severity index (about 0.5 to 1.5; -1 for none).
	/// </summary>
	public interface ISeverityScheme {
		float From(ReportViewModelPropertyType key, IConvertible value);
		float From(IEnumerable<(ReportViewModelPropertyType, IConvertible)> props);
	}
}
