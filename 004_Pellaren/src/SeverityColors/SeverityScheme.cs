/*
 * Turns intensity-measure values, each keyed by a TagTypeKey, into one float severity. Per-tag
 * converters in `single` turn one value into a severity, falling back along the tag's Parent chain
 * when a tag has none of its own. Pairwise combiners in `mapped` let From fold a sequence of
 * tagged values into one result. The nested Converters class reads a value either as a quantity in
 * a fixed unit or as text, then passes it to one of the static formulas, and input it cannot read
 * gives NaN. Formula coefficients and the compared names are resolved at call time through
 * Constant and Text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Pellaren.Common.Compat;
using Pellaren.EEW;
using Pellaren.EEW.Measure;
using Pellaren.EEW.Report;
using Pellaren.EEW.Support;

namespace SeverityColors {
	/// <summary>
	/// The severity scheme is responsible for converting intensity measures to severity.
	/// </summary>
	public partial class SeverityScheme : ISeverityScheme {
		/// <summary>
		/// Lazily created shared instance, built on the first read of Instance.
		/// </summary>
		static SeverityScheme? instance;
		/// <summary>
		/// Per-tag converters from a raw value to a severity, looked up by ConvertOrNull.
		/// </summary>
		readonly Dictionary<TagTypeKey, Func<object, float>> single;
		/// <summary>
		/// Two-level table: the first tag selects the combiners that may follow it, and the second
		/// tag selects the function that merges the running severity with that tag's severity.
		/// </summary>
		readonly Dictionary<TagTypeKey, Dictionary<TagTypeKey, Func<float, float, float>>> mapped;

		/// <summary>
		/// The instance of the severity scheme.
		/// </summary>
		public static SeverityScheme Instance {
			get => instance ??= new();
		}

		/// <summary>
		/// Registers the combiner in both directions, with the arguments swapped for (tag2, tag1),
		/// so the running severity is always passed first whichever tag comes first.
		/// </summary>
		void SetPair(TagTypeKey tag1, TagTypeKey tag2, Func<float, float, float> func) {
			Func<float, float, float> inv = (a, b) => func(b, a);
			Set(tag1, tag2, func);
			Set(tag2, tag1, inv);
		}
		/// <summary>
		/// Dictionary.Add throws on a duplicate, so each (tag1, tag2) pair can be registered only
		/// once, while the outer entry for tag1 is created on first use.
		/// </summary>
		void Set(TagTypeKey tag1, TagTypeKey tag2, Func<float, float, float> func) {
			if (!mapped.TryGetValue(tag1, out var submap)) mapped.Add(tag1, submap = new());
			submap.Add(tag2, func);
		}

		/// <summary>
		/// Returns null only when no converter exists on the key or any of its ancestors, because
		/// reaching past the root gives a null key.
		/// </summary>
		public float? ConvertOrNull(TagTypeKey? key, object? value) {
			if (key is null) return null;
			// A null value skips the converter lookup and the parent walk and returns a fixed
			// number; unchecked makes the multiplication wrap on overflow instead of throwing.
			if (value == null) return (float)unchecked(ConstantHolder.Int812 * 1437151205);
			if (single.TryGetValue(key, out var func)) return func(value);
			// No converter on this tag, so the parent's converter is tried, for example a child
			// tag without an entry uses its parent's entry.
			return ConvertOrNull(key.Parent, value);
		}
		/// <inheritdoc/>
		public float From(TagTypeKey key, object? value) => ConvertOrNull(key, value) ?? float.NaN;
		/// <inheritdoc/>
		public float From(IEnumerable<KeyValuePair<TagTypeKey, object?>> values) {
			ThrowHelper.ThrowIfNull(values);
			float? res = null;
			Dictionary<TagTypeKey, Func<float, float, float>>? submap = null;
			// Walks the pairs in order. The first convertible pair seeds the result, and each
			// later pair is merged only if the previous merged tag lists a combiner for it.
			foreach (var (tag2, value) in values) {
				// While nothing has seeded the result, pairs that cannot be converted are skipped
				// and the next pair is tried as the seed.
				if (submap == null) {
					res = ConvertOrNull(tag2, value);
					if (!res.HasValue) continue;
				}
				else {
					// A tag without a combiner after the current one is skipped, and the current
					// combiner table stays in place for the following pairs.
					if (!submap.TryGetValue(tag2, out var func)) continue;
					var value2 = ConvertOrNull(tag2, value);
					if (!value2.HasValue) continue;
					res = func(res!.Value, value2.Value);
				}
				// Stops early, ignoring any remaining pairs, when the tag just used has no
				// combiners. Example: for [A:x, B:y] with mapped[A][B] = f and no mapped[B], the
				// result is f(conv(A,x), conv(B,y)).
				if (!mapped.TryGetValue(tag2, out submap)) return res!.Value;
			}
			// Reached after all pairs are used; an empty sequence or one with no convertible pair
			// gives NaN.
			return res ?? float.NaN;
		}

		public static float ScaleAndOffset(float x) =>
			ScaledDifference(Constant(656, 51, 1006500569) * x + Constant(660, 195, 2125540370));

		public static float ParseString(string value) => ParseNamedValue(value);

		/// <summary>
		/// The negated test sends both NaN and values at or above the upper bound to the fixed
		/// limit result.
		/// </summary>
		public static float LogOrLimit(float x) {
			if (!(x < Constant(664, 124, -1765314648))) return Constant(668, 183, 1726443432);
			// Values at or below the lower bound give NaN, which also keeps MathF.Log away from
			// zero and negative input.
			if (x <= Constant(672, 127, 325545896)) return float.NaN;
			return Constant(676, 142, 854345098) * MathF.Log(x) + Constant(680, 122, -1395861968);
		}

		public static float LogOrBase(float x) {
			if (x <= Constant(688, 127, 325545896)) return float.NaN;
			return Constant(692, 142, 854345098) * MathF.Log(x) + Constant(696, 79, 2057047879);
		}

		/// <summary>
		/// Exponential decay of the scaled input raised to a power: exp(-(c·x)^p).
		/// </summary>
		public static float ExpDecay(float x) =>
			MathF.Exp(-MathF.Pow(Constant(704, 180, 600305750) * x, Constant(708, 20, -1297178298)));

		/// <summary>
		/// Exact, case-sensitive string comparisons; the first match wins, several names share one
		/// result, and an unknown name gives NaN.
		/// </summary>
		public static float ParseNamedValue(string value) {
			if (value == Text(712, 4, 195, 1762721678))
				return Constant(796, 78, -1972932696);
			if (value == Text(716, 4, 61, -83200229))
				return Constant(800, 20, 658993064);
			if (value == Text(720, 4, 4, 1851356719))
				return Constant(804, 239, 1554476968);
			if (value == Text(724, 4, 212, -32300864))
				return Constant(808, 214, -913870936);
			if (value == Text(728, 4, 106, 1243173354) || value == Text(732, 2, 136, 810127193) || value == Text(734, 4, 246, -1983036539))
				return Constant(812, 183, 1726443432);
			if (value == Text(738, 2, 189, 1245508262) || value == Text(740, 4, 125, -1040394968))
				return Constant(816, 236, 1278177192);
			if (value == Text(744, 4, 152, 2117350056) || value == Text(748, 2, 151, -785281052) || value == Text(750, 4, 242, -642892590))
				return Constant(820, 36, -1453887576);
			if (value == Text(754, 2, 137, 2091206702) || value == Text(756, 4, 30, -2056476927))
				return Constant(824, 94, -1231065176);
			if (value == Text(760, 4, 90, 315008238))
				return Constant(828, 149, -1815646296);
			if (value == Text(764, 3, 166, 1375672849) || value == Text(767, 27, 7, -847603373))
				return Constant(832, 183, 1726443432);
			return float.NaN;
		}

		/// <summary>
		/// Maps each of a few one-character names to a level, with NaN for anything else.
		/// </summary>
		public static float ParseNamedLevel(string value) {
			if (value == Text(840, 1, 245, -1052905863)) return Constant(844, 146, -1237168611);
			if (value == Text(841, 1, 70, 41127231)) return Constant(848, 14, 215748423);
			if (value == Text(842, 1, 57, -1180134674)) return Constant(852, 54, 1484934685);
			if (value == Text(843, 1, 176, -1709757179)) return Constant(856, 149, -1815646296);
			return float.NaN;
		}

		public static float ReverseLogDifference(float x) =>
			Constant(864, 88, -1509462104) - Constant(868, 150, 1016146962) * MathF.Pow(Constant(872, 228, 1140625901), x);

		public static float ScaleDivide(float x) =>
			(x + Constant(876, 252, -442011736)) / Constant(880, 44, 1684500392);

		public static float ScaledDifference(float x) =>
			Constant(884, 81, 789394412) * (x - Constant(888, 123, 153579432)) / Constant(892, 44, 1684500392) + Constant(896, 78, -1972932696);

		public static float LogShift(float x) =>
			Constant(900, 37, -1124615421) * MathF.Log(x) + Constant(904, 157, 1480084324);

		public static float LogLinear(float x) =>
			Constant(908, 37, -1124615421) * MathF.Log(x) + Constant(912, 140, -970022586);

		/// <summary>
		/// Subtracts a scaled power from a constant, with the exponent formed by
		/// ArithmeticHelpers.Operators.Combine from x and a second constant.
		/// </summary>
		public static float PowerComplement(float x) =>
			Constant(916, 123, 153579432) - Constant(920, 123, 153579432) * MathF.Pow(Constant(924, 146, -1237168611), ArithmeticHelpers.Operators.Combine(x, Constant(928, 130, 133001128)));

		public static float LogLinearOffset(float x) =>
			Constant(932, 142, 297663193) + Constant(936, 159, -1121017530) * MathF.Log(x);

		/// <summary>
		/// Input below the lower bound gives NaN; otherwise x raised to a power is capped at an
		/// upper limit by Math.Min.
		/// </summary>
		public static float ClampedPower(float x) {
			if (x < Constant(940, 127, 325545896)) return float.NaN;
			return Math.Min(Constant(944, 123, 153579432), MathF.Pow(x, Constant(948, 160, 1833061917)));
		}

		/// <summary>
		/// Resolves a float coefficient from Payloads.Payload2 at the given offset, using the ops
		/// and salt arguments.
		/// </summary>
		static float Constant(int offset, int ops, int salt) =>
			ArithmeticHelpers.Decryptor<ArithmeticHelpers.DefaultKey>.Resolve(Payloads.Payload2, offset, ops, salt);

		/// <summary>
		/// Resolves a string of the given length from Payloads.Payload2 in the same way as
		/// Constant.
		/// </summary>
		static string Text(int offset, int length, int ops, int salt) =>
			ArithmeticHelpers.Decryptor<ArithmeticHelpers.DefaultKey>.ResolveString(Payloads.Payload2, offset, length, ops, salt);

		/// <summary>
		/// Instance reader methods that each extract a raw value and pass it to one of the outer
		/// static formulas.
		/// </summary>
		private sealed class Converters {
			public static Func<object, float>? ExpReader;
			public static Func<object, float>? StringReader;
			public static Func<object, float>? ScaledReader;
			public static Func<object, float>? StringOrNumberReader;
			public static Func<object, float>? ConvertibleReader;
			public static Func<object, float>? BaseScaledReader;
			public static Func<object, float>? ZScaledReader;
			public static Func<object, float>? LogRangeReader;
			public static Func<object, float>? LogValueReader;
			public static Func<object, float>? LogPositiveReader;
			public static Func<object, float>? PoweredReader;
			public static Func<object, float>? MetreReader;
			public static Func<object, float>? SingleReader;
			public static Func<object, float>? LogLinearReader;
			public static Func<object, float>? MetresLogReader;
			public static Func<float, float, float>? ClampedSum;
			public static readonly Converters Default = new();

			/// <summary>
			/// The quantity readers share one pattern: if the value cannot be read in the expected
			/// unit and quantity model, the result is NaN; otherwise the double is narrowed to
			/// float and passed to a formula.
			/// </summary>
			internal float ReadExp(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, MeasureUnits.SecondaryLength, QuantityModels.LinearZeroInfinity, out double v)) return float.NaN;
				return ExpDecay((float)v);
			}
			/// <summary>
			/// Formats any IConvertible with the invariant culture, so numbers match the named
			/// texts whatever the current locale is.
			/// </summary>
			internal float ReadString(object value) {
				if (value is not IConvertible convertible) return float.NaN;
				return ParseString(convertible.ToString(CultureInfo.InvariantCulture));
			}
			internal float ReadScaled(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, Pellaren.Measure.Units.Dimensionless, QuantityModels.LinearInfinity, out double v)) return float.NaN;
				return ScaleAndOffset((float)v);
			}
			/// <summary>
			/// A string is matched against the named values, and anything else is read as a
			/// dimensionless quantity and scaled.
			/// </summary>
			internal float ReadStringOrNumber(object value) {
				if (value is string str) return ParseNamedValue(str);
				if (!QuantityHelpers.TryExtractQuantityValue(value, Pellaren.Measure.Units.Dimensionless, QuantityModels.LinearInfinity, out double v)) return float.NaN;
				return ScaleDivide((float)v);
			}
			internal float ReadConvertible(object value) {
				if (value is not IConvertible convertible) return float.NaN;
				return ParseNamedLevel(convertible.ToString(CultureInfo.InvariantCulture));
			}
			internal float ReadBaseScaled(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, Pellaren.Measure.Units.Dimensionless, QuantityModels.LinearInfinity, out double v)) return float.NaN;
				return ScaledDifference((float)v);
			}
			internal float ReadZScaled(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, Pellaren.Measure.Units.Dimensionless, QuantityModels.LinearInfinity, out double v)) return float.NaN;
				return ReverseLogDifference((float)v);
			}
			internal float ReadLogRange(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, MeasureUnits.SecondarySpeed, QuantityModels.LinearZeroInfinity, out double v)) return float.NaN;
				return LogOrLimit((float)v);
			}
			internal float ReadLogValue(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, MeasureUnits.SecondarySpeed, QuantityModels.LinearZeroInfinity, out double v)) return float.NaN;
				return LogShift((float)v);
			}
			internal float ReadLogPositive(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, MeasureUnits.PrimarySpeed, QuantityModels.LinearZeroInfinity, out double v)) return float.NaN;
				return LogOrBase((float)v);
			}
			internal float ReadPowered(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, MeasureUnits.PrimarySpeed, QuantityModels.LinearZeroInfinity, out double v)) return float.NaN;
				return LogLinear((float)v);
			}
			internal float ReadMetres(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, Pellaren.Measure.Units.Metre, QuantityModels.LinearZeroInfinity, out double v)) return float.NaN;
				return PowerComplement((float)v);
			}
			/// <summary>
			/// Passes the value through as a float with no formula; ToSingle on a non-numeric
			/// string throws instead of returning NaN.
			/// </summary>
			internal float ReadSingle(object value) {
				if (value is not IConvertible convertible) return float.NaN;
				return convertible.ToSingle(CultureInfo.InvariantCulture);
			}
			internal float ReadLogLinear(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, MeasureUnits.PrimarySpeed, QuantityModels.LinearZeroInfinity, out double v)) return float.NaN;
				return LogLinearOffset((float)v);
			}
			internal float ReadMetresLog(object value) {
				if (!QuantityHelpers.TryExtractQuantityValue(value, Pellaren.Measure.Units.Metre, QuantityModels.LinearZeroInfinity, out double v)) return float.NaN;
				return ClampedPower((float)v);
			}
			/// <summary>
			/// Merges two severities with checks in a fixed order: one below the lower bound defers
			/// to the other, a low `a` wins outright, and a NaN or high `a` or `b` gives `b`.
			/// </summary>
			internal float ClampSum(float a, float b) {
				if (b < Constant(1016, 127, 325545896)) return a;
				if (a < Constant(1020, 127, 325545896)) return b;
				if (a < Constant(1024, 214, -913870936)) return a;
				if (!(a < Constant(1028, 183, 1726443432))) return b;
				if (!(b < Constant(1032, 183, 1726443432))) return b;
				// Only values inside the checked ranges reach this step, where both are clamped,
				// summed and then combined with a final constant.
				return ArithmeticHelpers.Operators.Combine(
					Math.Clamp(a, Constant(1036, 214, -913870936), Constant(1040, 183, 1726443432))
					+ Math.Clamp(b, Constant(1044, 214, -913870936), Constant(1048, 183, 1726443432)),
					Constant(1052, 63, -748195928));
			}
		}
	}
}
