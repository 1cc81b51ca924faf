using System.Collections.Generic;

namespace Pellaren.EEW.Core.Audio {
	/// <summary>
	/// Codes of the Japanese emergency warning signal (緊急警報信号) shared by its signal sources.
	/// </summary>
	public static class JapanEmergencyWarningSignal {
		/// <summary>
		/// 固定符号 of the class 1 start signal (and of the end signal).
		/// </summary>
		public static IReadOnlyList<byte> FixedPatternClass1 { get; } = [0, 0, 0, 0, 1, 1, 1, 0, 0, 1, 1, 0, 1, 1, 0, 1];

		/// <summary>
		/// 固定符号 of the class 2 start signal: the class 1 code with every bit inverted.
		/// </summary>
		public static IReadOnlyList<byte> FixedPatternClass2 { get; } = [1, 1, 1, 1, 0, 0, 0, 1, 1, 0, 0, 1, 0, 0, 1, 0];

		/// <summary>
		/// Adds the low five bits of the value, least significant bit first: 3 is sent as 1, 1, 0,
		/// 0, 0.
		/// </summary>
		public static void Add5DigitBinary(FskSignalAudioSource source, int value) {
			for (int i = 0; i < 5; i++)
				source.Add((byte)((value >> i) & 1));
		}
	}
}
