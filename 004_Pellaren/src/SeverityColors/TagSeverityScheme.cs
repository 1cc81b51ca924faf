/*
 * Turns tagged earthquake readings into a float severity. Each tag type has a converter in
 * _biconvs, and a tag with no converter borrows the one found by walking up its parent chain. When
 * no converter gives a value, the code falls back to SeverityScheme.Instance, and the single-pair
 * overload then falls back to a resolved default constant. The multi-pair overload uses _coexists
 * to decide, while it scans, whether a later partner tag may replace a value it has already found.
 * The static helpers turn names, short codes and numbers into the severity range through lookups
 * or log curves.
 */
using Pellaren.Common.Compat;
using Pellaren.EEW;
using Pellaren.EEW.App;
using Pellaren.EEW.Measure;
using Pellaren.EEW.Report;
using Pellaren.Measure;
using System;
using System.Collections.Generic;
using System.Globalization;
using Constants = ArithmeticHelpers.ConstantDecoder<ArithmeticHelpers.ConstantKey>;

namespace SeverityColors {
	/// <summary>
	/// Provides method to calculate EEW severity.
	/// </summary>
	public class TagSeverityScheme : ISeverityScheme {
		/// <summary>
		/// Calculate severity from special input values.
		/// </summary>
		public float From(TagTypeKey key, object obj) {
			return ExtractOrConvert(key, obj).GetValueOrDefault(Constants.Resolve(Payloads.Payload2, 1152, 55, -421040216));
		}

		/// <summary>
		/// Calculate severity from input values.
		/// </summary>
		/// <returns>The severity.</returns>
		public float From(IEnumerable<KeyValuePair<TagTypeKey, object>> input) {
			// A null sequence throws at once instead of failing later inside the enumeration.
			_ = input ?? throw new ArgumentNullException(nameof(input));
			float? value = default;
			Dictionary<TagTypeKey, Func<object?, object, bool>>? coexists = null;
			object? obj = null;
			foreach (var pair in input) {
				// Once a key with coexistence rules has produced a value, later pairs count only
				// if their key is a listed partner and that partner's predicate accepts (earlier
				// value, new value).
				if (coexists != null) {
					if (!coexists.TryGetValue(pair.Key, out var predicate)) continue;
					if (!predicate(obj, pair.Value)) continue;
				}
				value = ExtractBiDimensional(pair.Key, pair.Value);
				if (value == null) continue;
				// A key with no coexistence entry ends the scan with its value. Otherwise its
				// partner table becomes the filter for later pairs, and its raw value is kept for
				// those predicates.
				if (!_coexists.TryGetValue(pair.Key, out coexists)) return value.Value;
				obj = pair.Value;
			}
			// If no pair gave a value, the whole input is enumerated again by the general scheme.
			return value ?? SeverityScheme.Instance.From(input);
		}

		/// <summary>
		/// Looks for a converter on the key and then on each ancestor, so a subtag with no entry
		/// uses its nearest ancestor's converter. Running out of parents gives null. A null object
		/// gives 0 before any lookup, even for a key with no converter.
		/// </summary>
		float? ExtractBiDimensional(TagTypeKey? key, object? obj) {
			if (key is null) return null;
			if (obj is null) return 0;
			if (_biconvs.TryGetValue(key, out var conv)) return conv(obj);
			return ExtractBiDimensional(key.Parent, obj);
		}

		float? ExtractOrConvert(TagTypeKey key, object obj) {
			var value = ExtractBiDimensional(key, obj);
			if (value.HasValue) return value;
			// Used only when no converter applies anywhere up the key's parent chain.
			return SeverityScheme.Instance.ConvertOrNull(key, obj);
		}

		public static float ParseValue(string str) => ParseSeverityName(str);

		static float LogScaleCapped(float value) {
			// Written as a negated "less than" so that NaN also takes this capped branch.
			if (!(value < Constants.Resolve(Payloads.Payload2, 1164, 124, -1765314648)))
				return Constants.Resolve(Payloads.Payload2, 1168, 183, 1726443432);
			// Values at or below this threshold, which keeps MathF.Log away from zero and
			// negatives, get a fixed result instead of the log curve.
			if (value <= Constants.Resolve(Payloads.Payload2, 1172, 127, 325545896))
				return Constants.Resolve(Payloads.Payload2, 1184, 55, -421040216);
			// A linear map of the natural log, a*ln(v)+b, used between the lower threshold and the
			// cap.
			return Constants.Resolve(Payloads.Payload2, 1176, 24, -278116982) * MathF.Log(value) + Constants.Resolve(Payloads.Payload2, 1180, 147, -1002287587);
		}

		/// <summary>
		/// Same curve shape as LogScaleCapped but with no upper cap. NaN fails the comparison and
		/// falls through to the log.
		/// </summary>
		static float LogScaleOffset(float value) {
			if (value <= Constants.Resolve(Payloads.Payload2, 1188, 127, 325545896))
				return Constants.Resolve(Payloads.Payload2, 1200, 55, -421040216);
			return Constants.Resolve(Payloads.Payload2, 1192, 142, 854345098) * MathF.Log(value) + Constants.Resolve(Payloads.Payload2, 1196, 79, 2057047879);
		}

		/// <summary>
		/// Parses a severity label. Null and unknown strings give a resolved fallback constant. A
		/// one-character string is mapped through a fixed switch, and longer strings go through an
		/// ordinal, case-sensitive alias table.
		/// </summary>
		public static float ParseSeverityName(string str) {
			if (str == null) return Constants.Resolve(Payloads.Payload2, 1324, 55, -421040216);
			if (str.Length == 1) {
				// Subtracts a base character code (taken from two XORed constants) so that seven
				// consecutive characters map to cases 0 to 6. Any other character falls to the
				// fallback.
				switch (str[0] - (ConstantHolder.Int1068 ^ ConstantHolder.Int1072)) {
					case 0: return Constants.Resolve(Payloads.Payload2, 1284, 127, 325545896);
					case 1: return Constants.Resolve(Payloads.Payload2, 1288, 202, -572035160);
					case 2: return Constants.Resolve(Payloads.Payload2, 1292, 78, -1972932696);
					case 3: return Constants.Resolve(Payloads.Payload2, 1296, 239, 1554476968);
					case 4: return Constants.Resolve(Payloads.Payload2, 1300, 214, -913870936);
					case 5: return Constants.Resolve(Payloads.Payload2, 1308, 54, 1484934685);
					case 6: return Constants.Resolve(Payloads.Payload2, 1316, 149, -1815646296);
				}
				return Constants.Resolve(Payloads.Payload2, 1324, 55, -421040216);
			}
			if (str == Constants.ResolveString(Payloads.Payload2, 1204, 4, 195, 1762721678))
				return Constants.Resolve(Payloads.Payload2, 1284, 127, 325545896);
			if (str == Constants.ResolveString(Payloads.Payload2, 1208, 4, 61, -83200229))
				return Constants.Resolve(Payloads.Payload2, 1288, 202, -572035160);
			if (str == Constants.ResolveString(Payloads.Payload2, 1212, 4, 4, 1851356719))
				return Constants.Resolve(Payloads.Payload2, 1292, 78, -1972932696);
			if (str == Constants.ResolveString(Payloads.Payload2, 1216, 4, 212, -32300864))
				return Constants.Resolve(Payloads.Payload2, 1296, 239, 1554476968);
			// Several aliases can share one result. Some long names reach results that no single
			// character can reach.
			if (str == Constants.ResolveString(Payloads.Payload2, 1220, 4, 106, 1243173354)
				|| str == Constants.ResolveString(Payloads.Payload2, 1224, 2, 136, 810127193)
				|| str == Constants.ResolveString(Payloads.Payload2, 1226, 4, 246, -1983036539))
				return Constants.Resolve(Payloads.Payload2, 1300, 214, -913870936);
			if (str == Constants.ResolveString(Payloads.Payload2, 1230, 2, 189, 1245508262)
				|| str == Constants.ResolveString(Payloads.Payload2, 1232, 4, 125, -1040394968))
				return Constants.Resolve(Payloads.Payload2, 1304, 183, 1726443432);
			if (str == Constants.ResolveString(Payloads.Payload2, 1236, 4, 152, 2117350056)
				|| str == Constants.ResolveString(Payloads.Payload2, 1240, 2, 151, -785281052)
				|| str == Constants.ResolveString(Payloads.Payload2, 1242, 4, 242, -642892590))
				return Constants.Resolve(Payloads.Payload2, 1308, 54, 1484934685);
			if (str == Constants.ResolveString(Payloads.Payload2, 1246, 2, 137, 2091206702)
				|| str == Constants.ResolveString(Payloads.Payload2, 1248, 4, 30, -2056476927))
				return Constants.Resolve(Payloads.Payload2, 1312, 20, -1297178298);
			if (str == Constants.ResolveString(Payloads.Payload2, 1252, 4, 90, 315008238))
				return Constants.Resolve(Payloads.Payload2, 1316, 149, -1815646296);
			if (str == Constants.ResolveString(Payloads.Payload2, 1256, 27, 7, -847603373))
				return Constants.Resolve(Payloads.Payload2, 1320, 183, 1726443432);
			return Constants.Resolve(Payloads.Payload2, 1324, 55, -421040216);
		}

		/// <summary>
		/// Maps four one-character codes to levels. Any other string, including null, gets the
		/// final constant.
		/// </summary>
		public static float ParseShortName(string str) {
			if (str == Constants.ResolveString(Payloads.Payload2, 1328, 1, 245, -1052905863))
				return Constants.Resolve(Payloads.Payload2, 1332, 239, 1554476968);
			if (str == Constants.ResolveString(Payloads.Payload2, 1329, 1, 70, 41127231))
				return Constants.Resolve(Payloads.Payload2, 1336, 214, -913870936);
			if (str == Constants.ResolveString(Payloads.Payload2, 1330, 1, 57, -1180134674))
				return Constants.Resolve(Payloads.Payload2, 1340, 183, 1726443432);
			if (str == Constants.ResolveString(Payloads.Payload2, 1331, 1, 176, -1709757179))
				return Constants.Resolve(Payloads.Payload2, 1344, 149, -1815646296);
			return Constants.Resolve(Payloads.Payload2, 1348, 55, -421040216);
		}

		public static float LogScale(float value) {
			// Only values above the threshold use the log, so zero, negatives and NaN get the
			// constant.
			if (value > Constants.Resolve(Payloads.Payload2, 1352, 127, 325545896))
				return Constants.Resolve(Payloads.Payload2, 1360, 78, -1972932696) * MathF.Log(value);
			return Constants.Resolve(Payloads.Payload2, 1356, 55, -421040216);
		}

		public static float LogScaleClamped(float value) {
			// The negated test sends NaN to the constant, as well as values at or below the
			// threshold.
			if (!(value > Constants.Resolve(Payloads.Payload2, 1364, 127, 325545896)))
				return Constants.Resolve(Payloads.Payload2, 1368, 55, -421040216);
			return Constants.Resolve(Payloads.Payload2, 1372, 127, 1542210954) * MathF.Log(value);
		}

		public static float ClampUnit(float value) {
			// A linear scale with only an upper bound taken through Math.Min, so small or negative
			// counts are not raised to a floor.
			return Math.Min(value * Constants.Resolve(Payloads.Payload2, 1376, 202, -572035160) + Constants.Resolve(Payloads.Payload2, 1380, 239, 1554476968), Constants.Resolve(Payloads.Payload2, 1384, 11, -961056856));
		}

		readonly Dictionary<TagTypeKey, Func<object, float>> _biconvs = new() {
			{TagTypeKeys.Magnitude, (obj) => {
				if (obj is IConvertible c) {
					// Any convertible value, numbers included, is rendered as an invariant string
					// and parsed as a severity name, so a one-character rendering goes through the
					// character switch.
					return ParseValue(c.ToString(CultureInfo.InvariantCulture));
				}
				else {
					return Constants.Resolve(Payloads.Payload2, 1388, 55, -421040216);
				}
			}},
			{TagTypeKeys.DeformRate, (obj) => {
				// Accepts only values that can be read as dimensionless quantities. Anything else
				// gets a constant.
				if (QuantityHelpers.TryExtractQuantityValue(obj, Units.Dimensionless, QuantityModels.LinearInfinity, out var v)) {
					return LogScaleClamped((float)v);
				}
				else {
					return Constants.Resolve(Payloads.Payload2, 1392, 55, -421040216);
				}
			}},
			{TagTypeKeys.Intensity, (obj) => (obj as string)==null ? Constants.Resolve(Payloads.Payload2, 1396, 55, -421040216) : ParseSeverityName(((string)obj)) },
			{TagTypeKeys.IntensityLevel, (obj) => (obj as string)==null ? Constants.Resolve(Payloads.Payload2, 1400, 55, -421040216) : ParseShortName(((string)obj)) },
			{TagTypeKeys.PGA, (obj) => {
				// Plain convertibles are tried before quantity extraction. A non-numeric string is
				// IConvertible, so ToSingle throws FormatException for it.
				if (obj is IConvertible c) {
					return LogScale(c.ToSingle(CultureInfo.InvariantCulture));
				}
				else if (QuantityHelpers.TryExtractQuantityValue(obj, Units.Dimensionless, QuantityModels.LinearInfinity, out var v)) {
					return LogScaleClamped((float)v);
				}
				else {
					return Constants.Resolve(Payloads.Payload2, 1404, 55, -421040216);
				}
			}},
			{TagTypeKeys.PGV, (obj) => {
				// The dimensionless reading is tried first. A length in metres is tried next and
				// goes through the capped curve instead.
				if (QuantityHelpers.TryExtractQuantityValue(obj, Units.Dimensionless, QuantityModels.LinearInfinity, out var v)) {
					return LogScaleClamped((float)v);
				} else if (QuantityHelpers.TryExtractQuantityValue(obj, Units.Metre, QuantityModels.LinearZeroInfinity, out var v2)) {
					return LogScaleCapped((float)v2);
				}
				else {
					return Constants.Resolve(Payloads.Payload2, 1408, 55, -421040216);
				}
			}},
			{TagTypeKeys.Seism, (obj) => (obj as IConvertible)==null ? Constants.Resolve(Payloads.Payload2, 1412, 55, -421040216) : LogScaleOffset((obj as IConvertible)!.ToSingle(CultureInfo.InvariantCulture)) },
			{TagTypeKeys.SeismLevel, (obj) => (obj as IConvertible)==null ? Constants.Resolve(Payloads.Payload2, 1416, 55, -421040216) : ParseShortName((obj as IConvertible)!.ToString(CultureInfo.InvariantCulture)) },
			{TagTypeKeys.NumberOfEvents, (obj) => {
				// Event counts are read as dimensionless numbers and scaled linearly.
				if (QuantityHelpers.TryExtractQuantityValue(obj, Units.Dimensionless, QuantityModels.LinearInfinity, out var v)) {
					return ClampUnit((float)v);
				} else {
					return Constants.Resolve(Payloads.Payload2, 1420, 55, -421040216);
				}
			}},
		};

		/// <summary>
		/// The outer key is the tag that produced the current value. The inner map gives its
		/// partner tags and a predicate(previous value, new value), where true lets the partner's
		/// value replace the current one.
		/// </summary>
		readonly Dictionary<TagTypeKey, Dictionary<TagTypeKey, Func<object?, object, bool>>> _coexists = new();

		void AddCoexists(TagTypeKey x, TagTypeKey y, Func<object?, object, bool> f) {
			AddCoexistsDirected(x, y, f);
			// The reverse rule swaps the arguments and negates the result, so one rule settles
			// which value wins whatever order the tags arrive in. Example: if f(a,b) is false for
			// x=a then y=b, x keeps its value; if y=b arrives first, the reverse gives !f(a,b) =
			// true and x's a replaces it.
			AddCoexistsDirected(y, x, (obj, newobj) => !f(newobj, obj!));
		}

		void AddCoexistsDirected(TagTypeKey x, TagTypeKey y, Func<object?, object, bool> f) {
			// Partner tables are created on first use. Dictionary.Add throws ArgumentException if
			// the same directed pair is registered twice.
			if (!_coexists.TryGetValue(x, out var d)) _coexists.Add(x, d = new());
			d.Add(y, f);
		}
	}
}
