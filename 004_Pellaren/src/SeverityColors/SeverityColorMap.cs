/*
 * Turns a severity value into an IColor by mapping it to a gradient position, sampling its own
 * palette through ColorLookupBase.SampleGradient, then applying the opacity given at construction.
 * The static palette uses the same slot indices and component expressions as ColorLookup's
 * palette, except that its Decoder.ResolveInt calls read other payload offsets. ColorLookup
 * reaches this class through the lazily created Instance.
 */
using Pellaren.EEW.Colors;
using System.Drawing;
using Decoder = ArithmeticHelpers.ConstantDecoder<ArithmeticHelpers.DecoderKey>;

namespace SeverityColors {
	/// <summary>
	/// The severity color mapping.
	/// </summary>
	public class SeverityColorMap : ISeverityColorMapping {
		/// <summary>
		/// Fixed after construction. In From it scales the channels and, through a threshold
		/// comparison, also chooses between the scaling and inverted-channel formulas.
		/// </summary>
		private float opacity;
		/// <summary>
		/// Creates an instance.
		/// </summary>
		/// <param name="opacity">The opacity modifier.</param>
		public SeverityColorMap(float opacity = 1) {
			this.opacity = opacity;
		}
		/// <summary>
		/// Created on the first read of Instance with an opacity from Decoder.Resolve, not the
		/// constructor's default of 1. The ??= is not synchronized, so concurrent first reads may
		/// each build an instance, and the last assignment is kept.
		/// </summary>
		private static SeverityColorMap instance;
		/// <summary>
		/// The shared instance of <see cref="SeverityColorMap"/>.
		/// </summary>
		public static SeverityColorMap Instance => instance ??= new SeverityColorMap(Decoder.Resolve(Payloads.Payload2, 1664, 183, 1726443432));
		private static readonly Color[] palette;

		/// <summary>
		/// Runs once before the type is first used, so every instance shares one palette.
		/// </summary>
		static SeverityColorMap() {
			Color[] colors = new Color[2075427158 ^ ConstantHolder.Int832];
			colors[325545896 + ConstantHolder.Int808] = Color.FromArgb(-479555122 ^ ConstantHolder.Int1124, -479555122 ^ ConstantHolder.Int1124, ConstantHolder.Int1128);
			colors[180339521 + ConstantHolder.Int804] = Color.FromArgb(ConstantHolder.Int1132 ^ 295918656, 2106384112 ^ ConstantHolder.Int1136, -1624682219 * ConstantHolder.Int1140);
			colors[ConstantHolder.Int976 ^ 569877532] = Color.FromArgb(ConstantHolder.Int1144, Decoder.ResolveInt(Payloads.Payload2, 1704, 97, -1146259990), Decoder.ResolveInt(Payloads.Payload2, 1708, 154, -1809800178));
			colors[ConstantHolder.Int912] = Color.FromArgb(-1566703702 ^ ConstantHolder.Int1080, Decoder.ResolveInt(Payloads.Payload2, 1712, 39, -1450027475), Decoder.ResolveInt(Payloads.Payload2, 1716, 226, -1743998989));
			colors[-267985587 * ConstantHolder.Int816] = Color.FromArgb(1751419313 * ConstantHolder.Int1104, ConstantHolder.Int952, ConstantHolder.Int1148);
			colors[ConstantHolder.Int820 ^ -279003424] = Color.FromArgb(-730361739 + ConstantHolder.Int1084, ConstantHolder.Int1152 + ConstantHolder.Int1156, -760590956 + ConstantHolder.Int1088);
			colors[-2037050446 ^ ConstantHolder.Int1076] = Color.FromArgb(-730361739 + ConstantHolder.Int1084, -531695303 * ConstantHolder.Int1092, 61803109 + ConstantHolder.Int1096);
			colors[ConstantHolder.Int828] = Color.FromArgb(1485589189 + ConstantHolder.Int1160, ConstantHolder.Int1164 + ConstantHolder.Int1168, ConstantHolder.Int1172);
			colors[ConstantHolder.Int824 * -990390008] = Color.FromArgb(-1964437168 + ConstantHolder.Int1100, ConstantHolder.Int856, 1751419313 * ConstantHolder.Int1104);
			colors[1283206585 + ConstantHolder.Int1064] = Color.FromArgb(ConstantHolder.Int1176 * ConstantHolder.Int1180, Decoder.ResolveInt(Payloads.Payload2, 1720, 243, -1270681743), -868581681 + ConstantHolder.Int1184);
			palette = colors;
		}

		/// <inheritdoc/>
		public IColor From(float severity) {
			// A severity below a computed split point uses one scale and offset pair, and one at
			// or above it uses another; both pairs go through Operations.Combine.
			float position;
			if (severity < Decoder.Resolve(Payloads.Payload2, 1668, 183, 1726443432))
				position = ArithmeticHelpers.Operations.Combine(severity * Decoder.Resolve(Payloads.Payload2, 1680, 44, 1684500392), Decoder.Resolve(Payloads.Payload2, 1684, 252, -442011736));
			else
				position = ArithmeticHelpers.Operations.Combine(severity * Decoder.Resolve(Payloads.Payload2, 1672, 173, -790138968), Decoder.Resolve(Payloads.Payload2, 1676, 121, -1002999896));
			Color color = ColorLookupBase.SampleGradient(palette, position);
			// The comparison is strict, so an opacity equal to the threshold takes the second
			// formula.
			if (opacity > Decoder.Resolve(Payloads.Payload2, 1688, 127, 325545896)) {
				// Each channel is multiplied by opacity and truncated toward zero by the byte
				// cast. For example, R = 201 with opacity 0.5 gives 100.5, stored as 100.
				return new SrgbColor(
					(byte)(color.R * opacity),
					(byte)(color.G * opacity),
					(byte)(color.B * opacity)
				);
			}
			// Each channel is subtracted from ConstantHolder.Int1008 + ConstantHolder.Int1012, so
			// brighter source channels give smaller values. That difference is scaled by opacity
			// and offset by a Decoder value before the byte cast, which leaves out-of-range
			// results unspecified.
			return new SrgbColor(
				(byte)(Decoder.Resolve(Payloads.Payload2, 1692, 212, 772829096) + (ConstantHolder.Int1008 + ConstantHolder.Int1012 - color.R) * opacity),
				(byte)(Decoder.Resolve(Payloads.Payload2, 1696, 212, 772829096) + (ConstantHolder.Int1008 + ConstantHolder.Int1012 - color.G) * opacity),
				(byte)(Decoder.Resolve(Payloads.Payload2, 1700, 212, 772829096) + (ConstantHolder.Int1008 + ConstantHolder.Int1012 - color.B) * opacity)
			);
		}
	}
}
