namespace Pellaren.EEW.CWA {
	/// <summary>
	/// The intensity classes of CWA's scale as the reports write them: "0級" to "4級", "5弱",
	/// "5強", "6弱", "6強" and "7級".
	/// </summary>
	public static class CWAIntensityExtensions {
		/// <summary>
		/// Orders the classes from 0 ("0級") to 9 ("7級"); -1 for anything else.
		/// </summary>
		public static int KeyIntensity(this string intensity) => intensity switch {
			"0級" => 0,
			"1級" => 1,
			"2級" => 2,
			"3級" => 3,
			"4級" => 4,
			"5弱" => 5,
			"5強" => 6,
			"6弱" => 7,
			"6強" => 8,
			"7級" => 9,
			_ => -1,
		};

		/// <summary>
		/// "4級" gives "4", "5弱" "5-" and "5強" "5+"; null for anything else.
		/// </summary>
		public static string? ToShortDisplayIntensity(this string intensity) => intensity switch {
			"0級" => "0",
			"1級" => "1",
			"2級" => "2",
			"3級" => "3",
			"4級" => "4",
			"5弱" => "5-",
			"5強" => "5+",
			"6弱" => "6-",
			"6強" => "6+",
			"7級" => "7",
			_ => null,
		};
	}
}
