/*
 * Maps a severity value onto a ten-key ramp whose colors match the scheme's intensity keys, then
 * applies a mix factor. SREVColorScheme uses Instance, a lazily created default with mix 1.
 */
using Pellaren.EEW.Colors;
using System.Drawing;

namespace Pellaren.EEW.Core.Colors;

public class SREVSeverityColorMapping(float mix = 1f) : ISeverityColorMapping
{
	private static SREVSeverityColorMapping s_instance;
	public static SREVSeverityColorMapping Instance => s_instance ?? (s_instance = new SREVSeverityColorMapping());
	private readonly float _mix = mix;
	private static readonly Color[] _keys = [
		Color.FromArgb(104, 104, 112),
		Color.FromArgb(48, 152, 189),
		Color.FromArgb(76, 208, 167),
		Color.FromArgb(246, 203, 81),
		Color.FromArgb(255, 153, 57),
		Color.FromArgb(229, 42, 24),
		Color.FromArgb(195, 27, 27),
		Color.FromArgb(163, 10, 107),
		Color.FromArgb(134, 4, 110),
		Color.FromArgb(84, 6, 142),
		];
	public IColor From(float v)
	{
		// For example, v=0.75 gives index 3 and v=1.1 gives 6.6. Values at or below 0.375 take the
		// gray key.
		var c = SREVColorScheme.Interpolate(_keys, v < 1f ? v * 8 - 3 : v * 16 - 11);
		// A mix above 0 darkens the color; a mix of 0 or below lightens it, where 0 gives white.
		return _mix > 0
			? new SrgbColor(
				(byte)(c.R * _mix),
				(byte)(c.G * _mix),
				(byte)(c.B * _mix))
			: new SrgbColor(
				(byte)(255 + (255 - c.R) * _mix),
				(byte)(255 + (255 - c.G) * _mix),
				(byte)(255 + (255 - c.B) * _mix));
	}
}
