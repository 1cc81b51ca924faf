namespace Pellaren.Common.Font {
	/// <summary>
	/// Name identifiers of the OpenType name table that the reader looks up.
	/// </summary>
	public enum NameID : ushort {
		FontFamilyName = 1,
		FontSubfamilyName = 2,
		FullFontName = 4,
	}
}
