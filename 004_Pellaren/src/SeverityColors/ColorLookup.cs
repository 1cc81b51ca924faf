/*
 * Maps color names, color codes and severity values to System.Drawing colors for a theme built on
 * ColorLookupBase. A static constructor fills a fixed palette once, with every component computed
 * at runtime from ConstantHolder fields and Decoder calls. ParseColorName picks a palette slot by
 * string, while ParseColorCode and GetColorOfSeverity build colors directly. Null or unmatched
 * names and codes fall back to baseColor. ColorMapping hands severity gradients to the shared
 * SeverityColorMap instance.
 */
using System.Drawing;
using Pellaren.EEW.Colors;
using Decoder = ArithmeticHelpers.ConstantDecoder<ArithmeticHelpers.DecoderKey>;

namespace SeverityColors {
	/// <summary>
	/// The color theme.
	/// </summary>
	public class ColorLookup : ColorLookupBase {
		/// <summary>
		/// Set once in the static constructor; returned for null or unmatched input by both parse
		/// methods and for the lowest severity band.
		/// </summary>
		private static readonly Color baseColor;
		/// <summary>
		/// Read only through the index expressions used in ParseColorName, so a slot assignment
		/// below and its matching case there must change together.
		/// </summary>
		private static readonly Color[] palette;

		static ColorLookup() {
			// Red and green share one expression, so baseColor always has equal red and green.
			// FromArgb throws if any component falls outside 0 to 255, which would surface as a
			// TypeInitializationException on first use of the class.
			baseColor = Color.FromArgb(-479555122 ^ ConstantHolder.Int1124, -479555122 ^ ConstantHolder.Int1124, ConstantHolder.Int1128);
			// The length comes from ConstantHolder.Int832; every index assigned below must be
			// smaller, or the constructor throws IndexOutOfRangeException.
			Color[] colors = new Color[2075427158 ^ ConstantHolder.Int832];
			// This is ParseColorName's default slot, which is why unmatched names resolve to
			// baseColor.
			colors[325545896 + ConstantHolder.Int808] = baseColor;
			colors[180339521 + ConstantHolder.Int804] = Color.FromArgb(ConstantHolder.Int1132 ^ 295918656, 2106384112 ^ ConstantHolder.Int1136, -1624682219 * ConstantHolder.Int1140);
			colors[ConstantHolder.Int976 ^ 569877532] = Color.FromArgb(ConstantHolder.Int1144, Decoder.ResolveInt(Payloads.Payload2, 1644, 97, -1146259990), Decoder.ResolveInt(Payloads.Payload2, 1648, 154, -1809800178));
			colors[ConstantHolder.Int912] = Color.FromArgb(-1566703702 ^ ConstantHolder.Int1080, Decoder.ResolveInt(Payloads.Payload2, 1652, 39, -1450027475), Decoder.ResolveInt(Payloads.Payload2, 1656, 226, -1743998989));
			colors[-267985587 * ConstantHolder.Int816] = Color.FromArgb(1751419313 * ConstantHolder.Int1104, ConstantHolder.Int952, ConstantHolder.Int1148);
			colors[ConstantHolder.Int820 ^ -279003424] = Color.FromArgb(-730361739 + ConstantHolder.Int1084, ConstantHolder.Int1152 + ConstantHolder.Int1156, -760590956 + ConstantHolder.Int1088);
			colors[-2037050446 ^ ConstantHolder.Int1076] = Color.FromArgb(-730361739 + ConstantHolder.Int1084, -531695303 * ConstantHolder.Int1092, 61803109 + ConstantHolder.Int1096);
			colors[ConstantHolder.Int828] = Color.FromArgb(1485589189 + ConstantHolder.Int1160, ConstantHolder.Int1164 + ConstantHolder.Int1168, ConstantHolder.Int1172);
			colors[ConstantHolder.Int824 * -990390008] = Color.FromArgb(-1964437168 + ConstantHolder.Int1100, ConstantHolder.Int856, 1751419313 * ConstantHolder.Int1104);
			colors[1283206585 + ConstantHolder.Int1064] = Color.FromArgb(ConstantHolder.Int1176 * ConstantHolder.Int1180, Decoder.ResolveInt(Payloads.Payload2, 1660, 243, -1270681743), -868581681 + ConstantHolder.Int1184);
			// Assigned only after every slot is filled, so the field never exposes a partly built
			// array.
			palette = colors;
		}

		/// <inheritdoc/>
		protected override ISeverityColorMapping ColorMapping => SeverityColorMap.Instance;
		/// <inheritdoc/>
		protected override Color BaseColor => baseColor;

		/// <inheritdoc/>
		public override Color ParseColorName(string s) {
			// Input that no branch below matches keeps this index and returns baseColor.
			int index = 325545896 + ConstantHolder.Int808;
			// Null skips all matching instead of throwing. In the name chain, comparisons are
			// ordinal and case-sensitive and run top to bottom, and the first match wins. Several
			// names share one slot. Each Decoder.ResolveString call runs again on every invocation
			// until a match is found.
			if (s != null) {
				// Strings of exactly this length are matched only by their first character and
				// never reach the name comparisons, so a name of this length cannot be added to
				// that chain.
				if (s.Length == 180339521 + ConstantHolder.Int804) {
					// Subtracting the computed offset turns the first character into a case
					// number. Characters whose difference falls outside 0 to 6 keep the default
					// index, and different letter cases give different numbers.
					switch (s[0] - (ConstantHolder.Int1068 ^ ConstantHolder.Int1072)) {
						case 0: index = 180339521 + ConstantHolder.Int804; break;
						case 1: index = ConstantHolder.Int976 ^ 569877532; break;
						case 2: index = ConstantHolder.Int824 * -990390008; break;
						case 3: index = -267985587 * ConstantHolder.Int816; break;
						case 4: index = ConstantHolder.Int820 ^ -279003424; break;
						case 5: index = ConstantHolder.Int828; break;
						case 6: index = 1283206585 + ConstantHolder.Int1064; break;
					}
				}
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1533, 4, 195, 1762721678)) index = 180339521 + ConstantHolder.Int804;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1537, 4, 61, -83200229)) index = ConstantHolder.Int976 ^ 569877532;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1541, 4, 4, 1851356719)) index = ConstantHolder.Int824 * -990390008;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1545, 4, 212, -32300864)) index = -267985587 * ConstantHolder.Int816;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1549, 4, 106, 1243173354)) index = ConstantHolder.Int820 ^ -279003424;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1553, 2, 136, 810127193)) index = ConstantHolder.Int820 ^ -279003424;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1555, 4, 246, -1983036539)) index = ConstantHolder.Int820 ^ -279003424;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1559, 2, 189, 1245508262)) index = -2037050446 ^ ConstantHolder.Int1076;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1561, 4, 125, -1040394968)) index = -2037050446 ^ ConstantHolder.Int1076;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1565, 4, 152, 2117350056)) index = ConstantHolder.Int828;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1569, 2, 151, -785281052)) index = ConstantHolder.Int828;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1571, 4, 242, -642892590)) index = ConstantHolder.Int828;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1575, 2, 137, 2091206702)) index = ConstantHolder.Int820 ^ -279003424;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1577, 4, 30, -2056476927)) index = ConstantHolder.Int820 ^ -279003424;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1581, 4, 90, 315008238)) index = 1283206585 + ConstantHolder.Int1064;
				else if (s == Decoder.ResolveString(Payloads.Payload2, 1585, 27, 7, -847603373)) index = ConstantHolder.Int912;
			}
			// Every value index can take is one of the constructor's slot expressions.
			return palette[index];
		}

		/// <inheritdoc/>
		public override Color ParseColorCode(string s) {
			// Each code is resolved on every call and compared ordinally; null matches none and
			// falls through to baseColor.
			if (s == Decoder.ResolveString(Payloads.Payload2, 1612, 1, 245, -1052905863))
				return Color.FromArgb(-1566703702 ^ ConstantHolder.Int1080, Decoder.ResolveInt(Payloads.Payload2, 1616, 39, -1450027475), Decoder.ResolveInt(Payloads.Payload2, 1620, 226, -1743998989));
			// Red and blue match the palette slot at ConstantHolder.Int820 ^ -279003424, but green
			// comes from a Decoder call instead.
			if (s == Decoder.ResolveString(Payloads.Payload2, 1613, 1, 70, 41127231))
				return Color.FromArgb(-730361739 + ConstantHolder.Int1084, Decoder.ResolveInt(Payloads.Payload2, 1624, 83, -1067590470), -760590956 + ConstantHolder.Int1088);
			// Same components as the palette slot at -2037050446 ^ ConstantHolder.Int1076, rebuilt
			// on each call rather than read from the array.
			if (s == Decoder.ResolveString(Payloads.Payload2, 1614, 1, 57, -1180134674))
				return Color.FromArgb(-730361739 + ConstantHolder.Int1084, -531695303 * ConstantHolder.Int1092, 61803109 + ConstantHolder.Int1096);
			// Same components as the palette slot that ParseColorName picks for case 2.
			if (s == Decoder.ResolveString(Payloads.Payload2, 1615, 1, 176, -1709757179))
				return Color.FromArgb(-1964437168 + ConstantHolder.Int1100, ConstantHolder.Int856, 1751419313 * ConstantHolder.Int1104);
			return baseColor;
		}

		/// <inheritdoc/>
		public override Color GetColorOfSeverity(float severity) {
			// Checks run top to bottom and the first true one wins. The first two use < and the
			// last two use <=, so a severity exactly on one of the first two bounds moves up a
			// band, while one on the last two bounds stays in the lower band.
			if (severity < Decoder.Resolve(Payloads.Payload2, 1628, 127, 325545896))
				return baseColor;
			if (severity < Decoder.Resolve(Payloads.Payload2, 1632, 160, 1833061917))
				return Color.FromArgb(-1755734885 ^ ConstantHolder.Int1108);
			// Single-argument FromArgb unpacks a packed 32-bit ARGB value, so alpha here comes
			// from the constant rather than being opaque as in the three-component palette colors.
			if (severity <= Decoder.Resolve(Payloads.Payload2, 1636, 183, 1726443432))
				return Color.FromArgb(1892835240 + ConstantHolder.Int1112);
			if (severity <= Decoder.Resolve(Payloads.Payload2, 1640, 252, -442011736))
				return Color.FromArgb(ConstantHolder.Int1116);
			// NaN fails every comparison above and lands here, as does any value past the last
			// bound.
			return Color.FromArgb(ConstantHolder.Int1120);
		}
	}
}
