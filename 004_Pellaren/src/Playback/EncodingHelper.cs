/*
 * Writes the bits of an integer into a tone source, least significant bit first, one bit per step.
 */
namespace Playback {
	internal static class EncodingHelper {
		public static readonly byte[] EncodedHeaderA;

		public static readonly byte[] EncodedHeaderB;

		public static void WriteEncodedBytes(SymbolToneAudioSource source, int value) {
			for (int n = 0; n < (ConstantHolder.Int820 ^ -279003424); n++) {
				source.AddBit((byte)(value & 1));
				value >>= 1;
			}
		}
	}
}
