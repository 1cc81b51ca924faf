/*
 * Maps a severity value onto a ten-key border color ramp, then darkens or lightens the result by a
 * mix factor; Instance is a lazily created default with mix 1.
 */
using Pellaren.EEW.Colors;
using System.Drawing;

namespace Pellaren.EEW.Core.Colors;

public class SREVBorderSeverityColorMapping(float mix = 1) : ISeverityColorMapping
{
	private static SREVBorderSeverityColorMapping s_instance;
	public static SREVBorderSeverityColorMapping Instance => s_instance ?? (s_instance = new SREVBorderSeverityColorMapping());
	private readonly float _mix = mix;
	private static readonly Color[] _keys = [
		Color.FromArgb(82, 82, 87), Color.FromArgb(33, 120, 149),
		Color.FromArgb(61, 170, 126), Color.FromArgb(206, 167, 53),
		Color.FromArgb(209, 125, 46), Color.FromArgb(245, 148, 124),
		Color.FromArgb(245, 137, 133), Color.FromArgb(229, 94, 177),
		Color.FromArgb(216, 85, 209), Color.FromArgb(205, 59, 235),
	];
	public IColor From(float v)
	{
		// Below 1, severity spans 8 ramp steps per unit; from 1 up, it spans 16. Both branches
		// give index 5 at v=1. For example, v=0.5 gives index 1, v ≤ 0.375 clamps to the first key
		// and v ≥ 1.25 clamps to the last.
		var c = SREVColorScheme.Interpolate(_keys, v < 1f ? v * 8 - 3 : v * 16 - 11);
		// A positive mix scales channels toward black. Otherwise the color is blended toward
		// white: 0 gives white, and -1 gives the key color.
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
