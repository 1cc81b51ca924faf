using System;
using System.Diagnostics.CodeAnalysis;

namespace Pellaren.EEW.GlobalQuake;

/// <summary>
/// API v15 calculation of earthquake hypocenter quality.
/// </summary>
public record HypocenterQualityData15(float ErrorDepth, float ErrorEW, float ErrorNS, float ErrorOrigin, float Percentage, int StationCount) : IHypocenterQualityData {
	/// <inheritdoc/>
	[SuppressMessage("CodeQuality", "CA1305:指定 IFormatProvider")]
	public int QualityLevel => Math.Max(
		ErrorDepth switch {
			< 8 => 0,
			< 20 => 1,
			< 40 => 2,
			< 100 => 3,
			< 200 => 4,
			< 450 => 5,
			_ => 6
		},
		Math.Max(
			ErrorEW switch {
				< 5 => 0,
				< 12 => 1,
				< 24 => 2,
				< 60 => 3,
				< 150 => 4,
				< 400 => 5,
				_ => 6
			},
			Math.Max(
				ErrorNS switch {
					< 5 => 0,
					< 12 => 1,
					< 24 => 2,
					< 60 => 3,
					< 150 => 4,
					< 400 => 5,
					_ => 6
				},
				Math.Max(
					ErrorOrigin switch {
						< 1.2f => 0,
						< 3 => 1,
						< 9 => 2,
						< 20 => 3,
						< 40 => 4,
						< 100 => 5,
						_ => 6
					},
					Math.Max(
						Percentage switch {
							>= 90 => 0,
							>= 80 => 1,
							>= 65 => 2,
							>= 55 => 3,
							>= 50 => 4,
							>= 40 => 5,
							_ => 6
						},
						StationCount switch {
							>= 16 => 0,
							>= 12 => 1,
							>= 9 => 2,
							>= 6 => 3,
							>= 5 => 4,
							>= 4 => 5,
							_ => 6
						}
					)
				)
			)
		)
	);
}
