namespace Pellaren.EEW.GlobalQuake;

/// <summary>
/// The quality of a located hypocenter, as a level from 0 (best) to 6.
/// </summary>
public interface IHypocenterQualityData {
	int QualityLevel { get; }
}
