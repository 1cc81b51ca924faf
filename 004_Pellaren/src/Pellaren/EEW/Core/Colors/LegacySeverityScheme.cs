/*
 * An older severity scheme, marked obsolete, that converts report properties to the same kind of
 * float index through its own table and curves for intensity, magnitude, tsunami height and CWA
 * PGA and PGV. Keys missing from that table along their whole Parent chain fall back to
 * DefaultSeverityScheme.Instance. Its override rules are predicates on raw values rather than
 * combiners: a later property replaces the current result outright when the rule approves. A
 * sequence that converts nothing here is handed to the default scheme as a whole.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Pellaren.EEW.Core.Colors {
	/// <summary>
	/// 传统色彩方案。
	/// </summary>
	/// <remarks>
	/// 此方案撞色问题严重，已被废弃。
	/// </remarks>
	[Obsolete(nameof(LegacySeverityScheme) + " has been obsoleted.")]
	public class LegacySeverityScheme : ISeverityScheme {
		private readonly Dictionary<ReportViewModelPropertyType, Func<IConvertible, float>> _map;
		/// <summary>
		/// The outer key is the property behind the current result, and the inner key is a later
		/// property. The predicate gets (previous raw value, new raw value) and returns true to let
		/// the new property replace the result.
		/// </summary>
		private readonly Dictionary<ReportViewModelPropertyType, Dictionary<ReportViewModelPropertyType, Func<IConvertible, IConvertible, bool>>> _overrideRules
			= new Dictionary<ReportViewModelPropertyType, Dictionary<ReportViewModelPropertyType, Func<IConvertible, IConvertible, bool>>>();

		/// <summary>
		/// 初始化 <see cref="LegacySeverityScheme"/> 的新实例。
		/// </summary>
		public LegacySeverityScheme() {
			_map = new Dictionary<ReportViewModelPropertyType, Func<IConvertible, float>>() {
				{ "Intensity:CWASIS", v => FromCWAIntensity(v.ToString(CultureInfo.InvariantCulture)) },
				{ "Intensity:CSIS", v => FromMMIIntensity(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "Intensity:JMA", v => {
					if (v is string s) return FromJMAIntensity(s);
					else return DefaultSeverityScheme.FromInstrumentalJMAIntensity(v.ToSingle(CultureInfo.InvariantCulture));
				} },
				{ "Intensity:JMALPGM", v => FromJMALongIntensity(v.ToString(CultureInfo.InvariantCulture)) },
				{ "Intensity:MMI", v => FromMMIIntensity(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "Magnitude", v => FromMagnitude(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "PGA:CWASIS", v => FromCWASISPGA(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "PGV:CWASIS", v => FromCWASISPGV(v.ToSingle(CultureInfo.InvariantCulture)) },
				{ "Severity", v => v.ToSingle(CultureInfo.InvariantCulture) },
				{ "TsunamiHeight", v => FromTsunamiHeight(v.ToSingle(CultureInfo.InvariantCulture)) },
			};

			// The net effect, in either order, is that the PGV index is used only when PGA ≥ 80
			// and PGV ≥ 15, or when the PGA value is null. Otherwise the PGA index is kept: PGA
			// 100 with PGV 20 uses PGV, while PGA 100 with PGV 10 keeps PGA.
			AddTwoWayOverrideRule("PGA:CWASIS", "PGV:CWASIS", (a, b) =>
				a == null || (b != null &&
				a.ToSingle(CultureInfo.InvariantCulture) >= 80 &&
				b.ToSingle(CultureInfo.InvariantCulture) >= 15)
			);
		}
		private void AddTwoWayOverrideRule(ReportViewModelPropertyType a, ReportViewModelPropertyType b, Func<IConvertible, IConvertible, bool> c) {
			var rule = c;
			AddOneWayOverrideRule(a, b, rule);
			// Negating the swapped rule makes the reverse direction replace exactly when the
			// forward one would keep, so both arrival orders pick the same property.
			AddOneWayOverrideRule(b, a, (e, g) => !rule.Invoke(g, e));
		}
		private void AddOneWayOverrideRule(ReportViewModelPropertyType a, ReportViewModelPropertyType b, Func<IConvertible, IConvertible, bool> c) {
			if (!_overrideRules.TryGetValue(a, out Dictionary<ReportViewModelPropertyType, Func<IConvertible, IConvertible, bool>> i)) {
				_overrideRules.Add(a, i = new Dictionary<ReportViewModelPropertyType, Func<IConvertible, IConvertible, bool>>());
			}
			i.Add(b, c);
		}

		/// <summary>
		/// Same Parent walk as DefaultSeverityScheme.FromInternal, but over this table only. Null
		/// means no key on the chain matched, so callers can fall back.
		/// </summary>
		private float? FromThisInternal(ReportViewModelPropertyType key, IConvertible value) {
			if (key == null) return null;
			if (value == null) return -1;
			if (_map.TryGetValue(key, out var func)) {
				return func(value);
			}
			else {
				return FromThisInternal(key.Parent, value);
			}
		}

		private float? FromInternal(ReportViewModelPropertyType key, IConvertible value) {
			// Checks this scheme's table first, then the default scheme with its own Parent walk.
			// A parent found here wins over an exact key that only the default table has.
			return FromThisInternal(key, value) ?? DefaultSeverityScheme.Instance.FromInternal(key, value);
		}

		#region Implementation of ISeverityScheme
		/// <inheritdoc />
		public float From(ReportViewModelPropertyType key, IConvertible value) {
			return FromInternal(key, value) ?? -1;
		}
		/// <inheritdoc />
		public float From(IEnumerable<(ReportViewModelPropertyType, IConvertible)> props) {
			ThrowHelper.ThrowIfNull(props, nameof(props));
			float? res = null;
			Dictionary<ReportViewModelPropertyType, Func<IConvertible, IConvertible, bool>> overrideRules = null;
			// The raw value of the property behind res, fed to the next rule. It can be null,
			// since a null value still yields -1.
			IConvertible lastValue = null;
			foreach ((ReportViewModelPropertyType key, IConvertible value) in props) {
				if (overrideRules is not null) {
					// A rule must exist for the incoming key and approve (previous, new). The new
					// index then replaces res rather than being combined with it.
					if (
						overrideRules.TryGetValue(key, out var func) &&
						func(lastValue, value)
					) {
						res = FromThisInternal(key, value);
						if (res is null) continue;
						if (!_overrideRules.TryGetValue(key, out overrideRules)) return res.Value;
						lastValue = value;
					}
				}
				else {
					// Only this scheme's table is consulted in the loop, and properties it cannot
					// convert are skipped.
					res = FromThisInternal(key, value);
					if (res is null) continue;
					if (!_overrideRules.TryGetValue(key, out overrideRules)) return res.Value;
					lastValue = value;
				}
			}
			// Nothing converted through this table, so DefaultSeverityScheme.Instance enumerates
			// the whole sequence again and returns -1 if it also finds nothing.
			return res ?? DefaultSeverityScheme.Instance.From(props);
		}
		#endregion

		/// <inheritdoc cref="FromJMAIntensity(string)"/>
		public static float FromCWAIntensity(string a) => FromJMAIntensity(a);
		/// <summary>
		/// 将烈度值从最大地表加速度（<i>PGA</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">最大地表加速度，单位 cm/s²。</param>
		/// <returns>烈度指数。</returns>
		private static float FromCWASISPGA(float a)
			=> a >= 80 ? 1 : a <= 0 ? -1 : .22f * MathF.Log(a) + .05f;
		/// <summary>
		/// Same curve as the default scheme's CWA PGV converter. Non-positive input gives -1, and
		/// 10 gives .11 · ln 10 + .7 ≈ .953.
		/// </summary>
		private static float FromCWASISPGV(float a) => a <= 0 ? -1 : .11f * MathF.Log(a) + .7f;
		/// <summary>
		/// 将烈度值从日本烈度（<i>I</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">
		///		日本烈度。
		///		若值是地表烈度，则指定地表烈度的 <see cref="string"/>。
		///		若值是仪器烈度，则指定仪器烈度的 <see cref="float"/>。
		/// </param>
		/// <returns>烈度指数。</returns>
		public static float FromJMAIntensity(string a) => a switch {
			"1級" or "1" => 0,
			"2級" or "2" => .25f,
			"3級" or "3" => .5f,
			"4級" or "4" => .75f,
			"5級" or "5-" or "5弱" or "5" => .875f,
			"5+" or "5強" => 1,
			"6級" or "6-" or "6弱" or "6" => 1.1f,
			"6+" or "6強" => 1.2f,
			"7級" or "7" => 1.25f,
			"震度５弱以上未入電" => 1,
			_ => -1,
		};
		/// <summary>
		/// 将烈度值从长周期地震动阶级（<i>LPGM</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">LPGM。</param>
		/// <returns>烈度指数。</returns>
		public static float FromJMALongIntensity(string a) => a switch {
			"1" => .75f,
			"2" => .875f,
			"3" => 1,
			"4" => 1.25f,
			_ => -1,
		};
		/// <summary>
		/// 将数值从震级（<i>M</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">震级。</param>
		/// <returns>烈度指数。</returns>
		public static float FromMagnitude(float a) =>
			a > 0 ? .5f * MathF.Log(a) : -1;
		/// <summary>
		/// 将烈度值从修订麦加利烈度（<i>I<sup>MMI</sup></i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">修订麦加利烈度。</param>
		/// <returns>烈度指数。</returns>
		public static float FromMMIIntensity(float a) => a > 0 ? .44f * MathF.Log(a) : -1;
		/// <summary>
		/// 将数值从海啸高度（<i>H</i>）转换为烈度指数。
		/// </summary>
		/// <param name="a">海啸高度。</param>
		/// <returns>烈度指数。</returns>
		public static float FromTsunamiHeight(float a) => Math.Min(a * .25f + .75f, 1.375f);
	}
}
