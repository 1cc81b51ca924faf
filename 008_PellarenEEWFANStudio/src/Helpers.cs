using Pellaren.EEW.FANStudio.Model;

namespace Pellaren.EEW.FANStudio;

public static class Helpers
{
	/// <summary>
	/// Yields 1 to 12 for each Unicode Roman numeral character, either case; for example, Ⅻ is
	/// U+216B, whose low four bits give 11, plus one. Null yields nothing.
	/// </summary>
	public static IEnumerable<int> EnumerateRomanNumerals(string s) =>
		s?
		.Where(c => c is >= 'Ⅰ' and <= 'Ⅻ' or >= 'ⅰ' and <= 'ⅻ')
		.Select(c => (c & 0xf) + 1)
		?? [];

	/// <summary>
	/// The depth in km, for the warnings that give one.
	/// </summary>
	public static float? GetDepth(EarlyWarning e) => e switch {
		CEAEEW w => w.Depth,
		CWAEEW w => w.Depth,
		ICLEEW w => w.Depth,
		_ => null,
	};

	/// <summary>
	/// The estimated epicentral intensity (CSIS), for the warnings that give one.
	/// </summary>
	public static float? GetEpiIntensity(EarlyWarning e) => e switch {
		CEAEEW w => w.EpiIntensity,
		ICLEEW w => w.EpiIntensity,
		SichuanEEW w => w.EpiIntensity,
		_ => null,
	};
}
