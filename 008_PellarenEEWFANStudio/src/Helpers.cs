namespace Pellaren.EEW.FANStudio;

public static class Helpers
{
	public static IEnumerable<int> EnumerateRomanNumerals(string s) =>
		s?
		.Where(c => c is >= 'Ⅰ' and <= 'Ⅻ' or >= 'ⅰ' and <= 'ⅻ')
		.Select(c => (c & 0xf) + 1)
		?? [];
}
