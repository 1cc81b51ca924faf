namespace Pellaren.EEW.JMAAtom {
	public static class JMAAtomUtils {
		/// <summary>
		/// The severity index of a volcanic warning by its kind code: alert level 1 (11, and 21, 35
		/// alike) gives 0.5, level 2 (12, 22) 0.875, level 3 (13, 23, 36) 1, level 4 (14, 24) 1.125
		/// and level 5 (15, 25) 1.25, on the scale of the JMA intensities (intensity 1 is 0.5, 5 lower
		/// is 1); other codes give -1.
		/// </summary>
		public static float GetVolcanicWarningSeverity(this string? code) => code switch {
			"11" or "21" or "35" => .5f,
			"12" or "22" => .875f,
			"13" or "23" or "36" => 1,
			"14" or "24" => 1.125f,
			"15" or "25" => 1.25f,
			_ => -1,
		};

		/// <summary>
		/// The severity index of a tsunami category by its kind code, on the scale of the NOAA
		/// categories: major tsunami warning (52, 53) 1.25, tsunami warning (51) 1, tsunami advisory
		/// (62) 0.875, tsunami forecast (71 to 73) 0; lifted or none (50, 60, 00) -1.
		/// </summary>
		public static float GetTsunamiWarningSeverity(this string? code) => code switch {
			"52" or "53" => 1.25f,
			"51" => 1,
			"62" => .875f,
			"71" or "72" or "73" => 0,
			_ => -1,
		};
	}
}
