namespace Pellaren.EEW.Colors {
	/// <summary>
	/// Maps a severity index to a colour.
	/// </summary>
	public interface ISeverityColorMapping {
		IColor From(float severity);
	}
}
