/*
 * Turns report properties into display colors. A property type is looked up in a converter table,
 * and a miss walks up its Parent chain. If nothing matches, DefaultSeverityScheme's severity goes
 * through the overridable severity mapping, and gray is the last fallback. Static helpers place
 * intensities, magnitudes, depths, Sva and tsunami heights onto key-color ramps blended by
 * Interpolate.
 */
using Pellaren.EEW.Colors;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Pellaren.EEW.Core.Colors;

public class SREVColorScheme : IColorScheme, ISeverityColorMapping
{
	protected virtual ISeverityColorMapping SeverityColorMapping => SREVSeverityColorMapping.Instance;
	protected virtual Color GrayColor => s_grayColor;
	private static readonly Color s_grayColor = Color.FromArgb(0x68, 0x68, 0x70);
	private readonly Dictionary<ReportViewModelPropertyType, Func<IConvertible, SrgbColor>> _map;
	public SREVColorScheme()
	{
		// JMA intensity given as a string is treated as a class label; any other value is treated
		// as an instrumental intensity.
		_map = new()
		{
			{ "HypocenterDepth", v => FromHypocenterDepth(v.ToSingle(CultureInfo.InvariantCulture)) },
			{ "Intensity:CWASIS", v => FromCWAIntensity(v.ToString(CultureInfo.InvariantCulture)) },
			{ "Intensity:JMA", v => v is string str ? FromJMAIntensity(str) : FromInstrumentalJMAIntensity(v.ToSingle(CultureInfo.InvariantCulture)) },
			{ "Intensity:JMALPGM", v => FromJMALongIntensity(v.ToString(CultureInfo.InvariantCulture)) },
			{ "Magnitude", v => FromMagnitude(v.ToSingle(CultureInfo.InvariantCulture)) },
			{ "Sva", v => FromSva(v.ToSingle(CultureInfo.InvariantCulture)) },
			{ "TsunamiHeight", v => FromTsunamiHeight(v.ToSingle(CultureInfo.InvariantCulture)) },
		};
	}
	/// <summary>
	/// A null value yields gray before any lookup. Null is returned only when the Parent chain ends
	/// without a converter.
	/// </summary>
	private IColor FromThisInternal(ReportViewModelPropertyType? type, IConvertible? value)
	{
		if (type is null) return null;
		if (value is null) return SrgbColor.FromColor(GrayColor);
		if (_map.TryGetValue(type, out var p))
			return p(value);
		else
			return FromThisInternal(type.Parent, value);
	}
	private IColor FromInternal(ReportViewModelPropertyType? type, IConvertible? value)
	{
		var r = FromThisInternal(type, value);
		if (r != null) return r;
		var severity = DefaultSeverityScheme.Instance.FromInternal(type, value);
		if (severity != null) return SrgbColor.FromColor(SeverityColorMapping.From((float)severity).ToSrgb());
		return null;
	}
	public IColor From(ReportViewModelPropertyType? t, IConvertible? v) => FromInternal(t, v) ?? SrgbColor.FromColor(GrayColor);
	/// <summary>
	/// The first property whose type chain has a converter decides the color. A null value with a
	/// non-null type returns gray at once. If no property matches, severity is computed over all
	/// properties together.
	/// </summary>
	public IColor From(IEnumerable<(ReportViewModelPropertyType?, IConvertible?)> props)
	{
		ArgumentNullException.ThrowIfNull(props);
		foreach (var (t, v) in props)
		{
			var r = FromThisInternal(t, v);
			if (r != null) return r;
		}
		return SrgbColor.FromColor(SeverityColorMapping.From(DefaultSeverityScheme.Instance.From(props)).ToSrgb());
	}
	public Color FromCWAIntensity(string v) => FromJMAIntensity(v);
	/// <summary>
	/// Indexes _intKeys; an unknown label falls to 0, the gray key.
	/// </summary>
	public virtual Color FromJMAIntensity(string v) => _intKeys[
		v switch
		{
			"1" or "1級" => 1,
			"2" or "2級" => 2,
			"3" or "3級" => 3,
			"4" or "4級" => 4,
			"5" or "5弱" or "5-" or "5級" => 5,
			"5+" or "5強" => 6,
			"6" or "6弱" or "6-" or "6級" => 7,
			"6+" or "6強" => 8,
			"7" or "7級" => 9,
			"5-?" or "震度５弱以上未入電" => 5,
			_ => 0
		}];
	public virtual Color FromJMALongIntensity(string v) => _lnIntKeys[
		v switch
		{
			"1" => 1,
			"2" => 2,
			"3" => 3,
			"4" => 4,
			_ => 0
		}];
	private static readonly Color[] _intKeys = [
		s_grayColor,
		Color.FromArgb(48, 152, 189),//#3098BD
		Color.FromArgb(76, 208, 167),//#4CD0A7
		Color.FromArgb(246, 203, 81),//#F6CB51
		Color.FromArgb(255, 153, 57),//#FF9939
		Color.FromArgb(229, 42, 24),//#E52A18
		Color.FromArgb(195, 27, 27),//#C31B1B
		Color.FromArgb(163, 10, 107),//#A30A6B
		Color.FromArgb(134, 04, 110),//#86046E
		Color.FromArgb(84, 6, 142),//#54068E
		];
	private static readonly Color[] _lnIntKeys = [
		s_grayColor,
		Color.FromArgb(246, 203, 81),//#F6CB51
		Color.FromArgb(229, 72, 18),//#E54812
		Color.FromArgb(195, 27, 27),//#C31B1B
		Color.FromArgb(134, 4, 110),//#86046E
		];
	/// <summary>
	/// The index is piecewise linear and continuous: 1–5 and 7–9 map to m-1, 5–6.5 is compressed
	/// and 6.5–7 is stretched. For example, m=6 gives 4.67 and m=6.8 gives 5.6.
	/// </summary>
	public static Color FromMagnitude(float m) => Interpolate(
		_magDepKeys,
		m < 1 ? 0 :
		m > 9 ? 8 :
		m > 7 || m < 5 ? m - 1 :
		m < 6.5f ? 4 + (m - 5) * 2 / 3 :
		5 + (m - 6.5f) * 2);
	private static readonly Color[] _magDepKeys = [
		Color.FromArgb(32, 34, 241),//#2022F1
		Color.FromArgb(51, 147, 237),//#3393ED
		Color.FromArgb(0, 224, 207),//#00E0CF
		Color.FromArgb(147, 236, 44),//#93EC2C
		Color.FromArgb(249, 217, 28),//#F9D91C
		Color.FromArgb(248, 51, 32),//#F83320
		Color.FromArgb(241, 36, 173),//#F124AD
		Color.FromArgb(177, 36, 242),//#B124F2
		Color.FromArgb(101, 29, 242),//#651DF2
		];
	/// <summary>
	/// Depth reuses the magnitude ramp. Depths under 9.25 look like M6.5, and the log curve meets
	/// 6.5 at that depth, so shallow quakes get hot colors. For example, 100 gives about 3.95.
	/// </summary>
	public static Color FromHypocenterDepth(float d) => FromMagnitude(d < 9.25f ? 6.5f : 11.634f - 1.621f * MathF.Log(d + 14.5f));
	public static Color FromInstrumentalJMAIntensity(float rts)
	{
		// After the round trip the index is just rts+3. For example, 2.5 lands midway between keys
		// 5 and 6, and 7 or above clamps to the last key.
		var v = (rts + 3) / 8;
		if (v < 0) return Color.Gray;
		return Interpolate(_rtsKeys, v * 8);
	}
	private static readonly Color[] _rtsKeys = [
		Color.FromArgb(0, 0, 205),
		Color.FromArgb(0, 72, 250),
		Color.FromArgb(0, 208, 139),
		Color.FromArgb(63, 250, 54),
		Color.FromArgb(189, 255, 12),
		Color.FromArgb(255, 255, 0),
		Color.FromArgb(255, 221, 0),
		Color.FromArgb(255, 144, 0),
		Color.FromArgb(255, 68, 0),
		Color.FromArgb(245, 0, 0),
		Color.FromArgb(170, 0, 0),
		];
	/// <summary>
	/// The index grows with the log of sva over the long-period keys. For example, sva=10 gives
	/// about 1.62, and sva=1 clamps to gray.
	/// </summary>
	public static Color FromSva(float sva) => Interpolate(_lnIntKeys, -0.61f + 0.97f * MathF.Log(sva));
	/// <summary>
	/// The bands are: negative is gray; under 0.2; up to 1; up to 3; above 3.
	/// </summary>
	public virtual Color FromTsunamiHeight(float h) => h < 0 ? Color.Gray :
		h < 0.2f ? Color.FromArgb(0x7C, 0xC3, 0xFF) :
		h <= 1 ? Color.FromArgb(0xF1, 0xDE, 0x2F) :
		h <= 3 ? Color.FromArgb(0xED, 0x29, 0x1B) :
		Color.FromArgb(0xC1, 0x25, 0xED);
	/// <summary>
	/// Clamps v to the array's index range, then blends linearly between the neighbouring keys;
	/// whole indices return the key unchanged. For example, 2.25 gives 75% of key 2 plus 25% of key
	/// 3, truncated per channel, with full alpha.
	/// </summary>
	internal static Color Interpolate(Color[] a, float v)
	{
		v = Math.Clamp(v, 0, a.Length - 1);
		var mi = (int)v;
		if (mi == v) return a[mi];
		var ma = (int)MathF.Ceiling(v);
		var lowColor = a[mi];
		var highColor = a[ma];
		var u = v - mi;
		var t = 1 - u;
		int r = (int)(lowColor.R * t + highColor.R * u);
		int g = (int)(lowColor.G * t + highColor.G * u);
		int b = (int)(lowColor.B * t + highColor.B * u);
		return Color.FromArgb(r, g, b);
	}
}
