namespace Pellaren.EEW.Wolfx.Model {
	/// <summary>
	/// An entry of the feed's list of JMA earthquake reports (jma_eqlist). The worker raises
	/// none, since no report or map is made of them; the report screen names the type.
	/// </summary>
	public sealed record class JMAEarthquake;
}
