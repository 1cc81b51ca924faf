namespace Pellaren.EEW.JMA {
	/// <summary>
	/// Helpers for showing JMA values.
	/// </summary>
	public static class JMAMessageUtils {
		/// <summary>
		/// The JMA seismic intensity class in its short form for map labels ("1" to "4", "5-", "5+",
		/// "6-", "6+", "7"), from the forms the reports use ("5-", "5弱", ...); "震度５弱以上未入電"
		/// (5 lower or more, not yet received) gives "5-?". Anything else gives null.
		/// </summary>
		public static string? ToShortDisplayShindo(this string? intensity) => intensity switch {
			"1" or "2" or "3" or "4" or "7" => intensity,
			"5-" or "5弱" => "5-",
			"5+" or "5強" => "5+",
			"6-" or "6弱" => "6-",
			"6+" or "6強" => "6+",
			"震度５弱以上未入電" => "5-?",
			_ => null,
		};
	}
}
