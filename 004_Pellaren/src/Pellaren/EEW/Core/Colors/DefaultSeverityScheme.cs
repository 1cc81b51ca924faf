/*
 * Turns report property values such as magnitude, hypocenter depth, intensities on several scales,
 * ground motion, tsunami height and plume height into one float severity index, with -1 standing
 * for no usable value. A table built in the constructor maps each property type to a converter,
 * and FromInternal walks up a key's Parent chain until it finds one. The sequence overload of From
 * takes the first property that converts. If that property has override rules, later properties
 * named in them merge into the result through a combining function. The only registered pair is
 * PGA:CWASIS with PGV:CWASIS.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Pellaren.EEW.Core.Colors {
	/// <summary>
	/// 默认的烈度色彩方案。
	/// </summary>
	public class DefaultSeverityScheme : ISeverityScheme {
		/// <summary>
		/// Backing field for Instance. The first read of Instance creates the object, and later
		/// reads reuse it.
		/// </summary>
		private static DefaultSeverityScheme s_instance;
		/// <summary>
		/// 获取单例实例。
		/// </summary>
		public static DefaultSeverityScheme Instance => s_instance ?? (s_instance = new DefaultSeverityScheme());

		/// <summary>
		/// Maps each property type to a converter from the raw IConvertible value to the index. It
		/// is filled once in the constructor and read by FromInternal.
		/// </summary>
		private readonly Dictionary<ReportViewModelPropertyType, Func<IConvertible, float>> _map;
		/// <summary>
		/// The outer key is the property that produced the current result, and the inner key is a
		/// later property allowed to change it. The function combines (current index, new index)
		/// into the new result.
		/// </summary>
		private readonly Dictionary<ReportViewModelPropertyType, Dictionary<ReportViewModelPropertyType, Func<float, float, float>>> _overrideRules
			= new Dictionary<ReportViewModelPropertyType, Dictionary<ReportViewModelPropertyType, Func<float, float, float>>>();

		/// <summary>
		/// 初始化 <see cref="DefaultSeverityScheme"/> 的新实例。
		/// </summary>
		public DefaultSeverityScheme() {
			// String keys convert implicitly to ReportViewModelPropertyType. Numeric inputs are
			// read with ToSingle under the invariant culture, while label-based scales are read as
			// strings.
			_map = new Dictionary<ReportViewModelPropertyType, Func<IConvertible, float>>() {
				{ "HypocenterDepth", v => FromHypocenterDepth(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "Intensity:CWASIS", v => FromCWAIntensity(v.ToString(CultureInfo.InvariantCulture)) },
				{ "Intensity:CSIS", v => FromCSISIntensity(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "Intensity:JMA", v => {
					// A string is taken as a surface intensity label such as 5弱. Any other value
					// is an instrumental intensity: for example, 4.5 gives (4.5 + 3) / 8 = 0.9375.
					if (v is string s) return FromJMAIntensity(s);
					else return FromInstrumentalJMAIntensity(v.ToSingle(CultureInfo.InvariantCulture));
				} },
				{ "Intensity:JMALPGM", v => FromJMALongIntensity(v.ToString(CultureInfo.InvariantCulture)) },
				{ "Intensity:MMI", v => FromMMIIntensity(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "Magnitude", v => FromMagnitude(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "PGA:CWASIS", v => FromCWASISPGA(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "PGA", v => FromPGA(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "PGV:CWASIS", v => FromCWASISPGV(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "PGV", v => FromPGV(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "PlumeHeightAboveCrater", v => FromPlumeHeight(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "Severity", v => v.ToSingle(CultureInfo.InvariantCulture) },
				{ "Sva", v => FromSva(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "TsunamiHeight", v => FromTsunamiHeight(v.ToSingle(CultureInfo.InvariantCulture)) },
			};

			// Receives a as the PGA index and b as the PGV index, whichever arrived first. A
			// negative index counts as missing, so the other one is used. A PGA index below .875
			// stands alone. If both are below 1, they are clamped to [.875, 1] and averaged: a =
			// .9 and b = .7 give (.9 + .875) / 2 = .8875. Otherwise the PGV index wins.
			AddTwoWayOverrideRule("PGA:CWASIS", "PGV:CWASIS", (a, b) =>
				b < 0 ? a :
				a < 0 ? b :
				a < .875f ? a :
				a < 1 && b < 1 ? (Math.Clamp(a, .875f, 1) + Math.Clamp(b, .875f, 1)) / 2 :
				b
			);
		}

		private void AddTwoWayOverrideRule(ReportViewModelPropertyType a, ReportViewModelPropertyType b, Func<float, float, float> c) {
			var rule = c;
			AddOneWayOverrideRule(a, b, rule);
			// The reverse rule swaps its arguments, so c always sees the value of the first-named
			// property first, whichever of the two was converted first.
			AddOneWayOverrideRule(b, a, (e, g) => rule.Invoke(g, e));
		}
		private void AddOneWayOverrideRule(ReportViewModelPropertyType a, ReportViewModelPropertyType b, Func<float, float, float> c) {
			if (!_overrideRules.TryGetValue(a, out Dictionary<ReportViewModelPropertyType, Func<float, float, float>> i)) {
				_overrideRules.Add(a, i = new Dictionary<ReportViewModelPropertyType, Func<float, float, float>>());
			}
			// Dictionary.Add throws on a pair that is already registered, so each ordered pair can
			// hold only one rule.
			i.Add(b, c);
		}

		#region Implementation of IScaleProvider<ReportViewModelPropertyType, IConvertible, float?>
		/// <inheritdoc />
		public float? FromInternal(ReportViewModelPropertyType key, IConvertible value) {
			if (key == null) return null;
			// A null value yields -1 before any lookup, so it counts as a result even for a key
			// that has no converter.
			if (value == null) return -1;
			if (_map.TryGetValue(key, out var func)) {
				return func(value);
			}
			else {
				// No converter for this key, so retry with its Parent. The walk ends at the first
				// match or at a null key.
				return FromInternal(key.Parent, value);
			}
		}
		#endregion

		#region Implementation of ISeverityScheme
		/// <inheritdoc />
		public float From(ReportViewModelPropertyType key, IConvertible value) {
			return FromInternal(key, value) ?? -1;
		}
		/// <inheritdoc />
		public float From(IEnumerable<(ReportViewModelPropertyType, IConvertible)> props) {
			ThrowHelper.ThrowIfNull(props, nameof(props));
			float? res = null;
			// Stays null until some property has converted and that property has override rules.
			// While it is null, the loop is still looking for its first result.
			Dictionary<ReportViewModelPropertyType, Func<float, float, float>> overrideRules = null;
			foreach ((ReportViewModelPropertyType key, IConvertible value) in props) {
				if (overrideRules is not null) {
					// Once a result exists, only properties named in the active rules can change
					// it, and all others are skipped.
					if (!overrideRules.TryGetValue(key, out var func)) continue;
					if (FromInternal(key, value) is not float newValue) continue;
					res = func(res.Value, newValue);
				}
				else {
					// The first property that converts becomes the result, including a null value,
					// which yields -1.
					res = FromInternal(key, value);
					if (res == null) continue;
				}
				// A key without rules ends the search at once, and later properties are ignored.
				// Otherwise its rules become active, and after a merge the merged key's rules take
				// over: PGA, PGV, PGA in that order merges the second PGA too.
				if (!_overrideRules.TryGetValue(key, out overrideRules)) return res.Value;
			}
			// Reached on an empty sequence, when nothing converts (giving -1), or when the last
			// used key still had rules.
			return res ?? -1;
		}
		#endregion

		/// <summary>
		/// 将烈度值从中国地震烈度（<i>CSIS</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">中国地震烈度。</param>
		/// <returns>烈度指数。</returns>
		public static float FromCSISIntensity(float a) => FromMMIIntensity(.81f * a + .45f);
		/// <inheritdoc cref="LegacySeverityScheme.FromJMAIntensity(string)"/>
		public static float FromCWAIntensity(string a) => FromJMAIntensity(a);
		/// <inheritdoc cref="LegacySeverityScheme.FromCWASISPGA(float)"/>
		public static float FromCWASISPGA(float a) => a >= 80 ? 1 : a <= 0 ? -1 : .11f * MathF.Log(a) + .52f;
		/// <summary>
		/// 将数值从最大地表速度（<i>PGV</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">最大地表速度。</param>
		/// <returns>烈度指数。</returns>
		public static float FromCWASISPGV(float a) => a <= 0 ? -1 : .11f * MathF.Log(a) + .7f;
		/// <summary>
		/// 将数值从震源深度转换为烈度指数。
		/// </summary>
		/// <param name="a">震源深度。</param>
		/// <returns>烈度指数。</returns>
		public static float FromHypocenterDepth(float a) => MathF.Exp(-MathF.Pow(.005f * a, 1.2f));
		/// <inheritdoc cref="LegacySeverityScheme.FromJMAIntensity(string)"/>
		/// <param name="a">
		///		The JMA seismic intensity.
		///		If the value is a surface seismic intensity, specify a <see cref="string"/> of the surface seismic intensity.
		///		If the value is an instrumental seismic intensity, specify a <see cref="float"/> of the instrumental seismic intensity.
		/// </param>
		public static float FromJMAIntensity(string a) => a switch {
			"1級" or "1" => .5f,
			"2級" or "2" => .625f,
			"3級" or "3" => .75f,
			"4級" or "4" => .875f,
			"5級" or "5-" or "5弱" or "5" => 1,
			"5+" or "5強" => 1.0625f,
			"6級" or "6-" or "6弱" or "6" => 1.125f,
			"6+" or "6強" => 1.1875f,
			"7級" or "7" => 1.25f,
			"5-?" or "震度５弱以上未入電" => 1,
			_ => -1,
		};
		/// <inheritdoc cref="LegacySeverityScheme.FromJMALongIntensity(string)"/>
		public static float FromJMALongIntensity(string a) => a switch {
			"1" => .8f,
			"2" => .95f,
			"3" => 1.1f,
			"4" => 1.25f,
			_ => -1,
		};
		/// <summary>
		/// 将数值从震级（<i>M</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">震级。</param>
		/// <returns>烈度指数。</returns>
		/// <remarks>
		/// <para><b>关于函数的由来</b></para>
		/// <list type="number">
		///		<item>
		///			<para>
		///				根据遗传算法，可将数据拟合到
		///				<math xmlns="http://www.w3.org/1998/Math/MathML">
		///					<mrow><msub><mi>I</mi><mi>X</mi></msub><mo>=</mo><mi>a</mi><msup><mi>b</mi><mrow><mi>c</mi><msub><mi>M</mi><mi>w</mi></msub></mrow></msup><mo>+</mo><mi>d</mi></mrow>
		///				</math>
		///			</para>
		///		</item>
		///		<item>
		///			<para>
		///				由以上函数将该函数参数拟合化为
		///				<math xmlns="http://www.w3.org/1998/Math/MathML">
		///					<mrow><msub><mi>I</mi><mi>X</mi></msub><mo>=</mo><mi>a</mi><msup><mi>b</mi><mrow><msub><mi>M</mi><mi>w</mi></msub></mrow></msup><mo>+</mo><mi>c</mi></mrow>
		///				</math>
		///			</para>
		///		</item>
		///		<item>
		///			<para>
		///				取
		///				<math xmlns="http://www.w3.org/1998/Math/MathML">
		///					<mrow><mi>a</mi><mo>=</mo><mn>1.75</mn><mo>,</mo><mi>b</mi><mo>=</mo><mn>0.84</mn><mo>,</mo><mi>c</mi><mo>=</mo><mn>-2.1</mn></mrow>
		///				</math>
		///			</para>
		///		</item>
		/// </list>
		/// </remarks>
		public static float FromMagnitude(float a) => 1.75f - 2.1f * MathF.Pow(.84f, a);
		/// <summary>
		/// 将烈度值从日本仪器烈度转换为烈度指数。
		/// </summary>
		/// <param name="a">日本仪器烈度。</param>
		/// <returns>烈度指数。</returns>
		public static float FromInstrumentalJMAIntensity(float a) => (a + 3) / 8;
		/// <inheritdoc cref="LegacySeverityScheme.FromMMIIntensity(float)"/>
		public static float FromMMIIntensity(float a) => .74f * (a - 1.5f) / 8 + .5f;
		/// <summary>
		/// 将数值从最大地表加速度（<i>PGA</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">最大地表加速度。</param>
		/// <returns>烈度指数。</returns>
		public static float FromPGA(float a)
			=> .12f * MathF.Log(a) + .36f;
		/// <summary>
		/// 将数值从最大地表速度（<i>PGV</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">最大地表速度。</param>
		/// <returns>烈度指数。</returns>
		public static float FromPGV(float a) => .12f * MathF.Log(a) + .6f;
		/// <summary>
		/// 将数值从烟柱高度（<i>H</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">烟柱高度，单位 m。</param>
		/// <returns>烈度指数。</returns>
		public static float FromPlumeHeight(float a) => 1.5f - 1.5f * MathF.Pow(.8f, a / 1000);
		/// <summary>
		/// 将数值从新息值（<i>τ</i><sub>2</sub>）转换为烈度指数。
		/// </summary>
		/// <param name="a">新息值（<i>τ</i><sub>2</sub>）。</param>
		/// <returns>烈度指数。</returns>
		public static float FromSva(float a) => .56f + .15f * MathF.Log(a);
		/// <inheritdoc cref="LegacySeverityScheme.FromTsunamiHeight(float)"/>
		public static float FromTsunamiHeight(float a) => a >= 0 ? Math.Min(1.5f, MathF.Pow(a, .2f)) : -1;
	}
}
