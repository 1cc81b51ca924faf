using Pellaren.Audio;
using Pellaren.Common.Compat;
using System;
using System.Linq;

namespace Pellaren.EEW.Core.Audio {
	/// <summary>
	/// The Japan emergency warning opening signal.
	/// </summary>
	public sealed class JapanEmergencyWarningBeginSignalAudioSource : FskSignalAudioSource {
		/// <summary>
		/// Creates an instance of <see cref="JapanEmergencyWarningBeginSignalAudioSource"/>.
		/// </summary>
		/// <param name="format"></param>
		/// <param name="level">Whether the class 1 fixed pattern is used; otherwise the class 2 fixed pattern is used.</param>
		/// <param name="regionPattern">A 12-bit array. Each bit corresponds to a region <c>k</c>, where <c>1</c> indicates an alert in that region.</param>
		/// <param name="issueTime">Report issue time.</param>
		/// <param name="blockCount">Repeat count for the alert-relevant parameter block.</param>
		public JapanEmergencyWarningBeginSignalAudioSource(
			WaveFormat format,
			bool level, byte[] regionPattern, DateTime issueTime,
			int blockCount = 4
		) : base(format, 64, 640, 1024) {
			ThrowHelper.ThrowIfNull(regionPattern, nameof(regionPattern));
			// Each element is one region bit, sent as it stands.
			if (regionPattern.Length != 12)
				throw new ArgumentException("regionPattern must have a length of 12.");
			// Blocks alternate between true and shifted values, so every signal carries at least
			// two of each.
			if (blockCount < 4) throw new ArgumentException("blockCount must be >= 4.");

			var fixedPattern = level
				? JapanEmergencyWarningSignal.FixedPatternClass1
				: JapanEmergencyWarningSignal.FixedPatternClass2;

			// 先頭符号
			Add(Enumerable.Repeat<byte>(2, 64));

			// 同期符号
			Add([1, 1, 0, 0]);

			// 本信号の連続送出回数分繰り返す
			for (int i = 0; i < blockCount; i++) {
				// 固定符号
				Add(fixedPattern);

				// 予備
				Add([1, 0]);

				// 地域パターン
				Add(regionPattern);

				// 予備
				Add([0, 0]);

				// 固定符号
				Add(fixedPattern);

				// 発表年月日
				var issueTime1 = i % 2 == 0 ? issueTime : issueTime.Hour * 60 + issueTime.Minute < 10 ? issueTime.AddHours(-1) : issueTime.Hour * 60 + issueTime.Minute < 1430 ? issueTime : issueTime.AddHours(1);
				Add([0, 1, 0]); // 識別符
				JapanEmergencyWarningSignal.Add5DigitBinary(this, issueTime1.Day); // 日
				// Odd blocks shift the date only within ten minutes of midnight, so at other times
				// issueTime1 equals issueTime and the flag stays 0 even in those blocks.
				Add((byte)(issueTime == issueTime1 ? 0 : 1)); // 真偽符
				// Setting 0x10 marks the month field; March becomes 3 | 16 = 19, which still fits
				// in five bits.
				JapanEmergencyWarningSignal.Add5DigitBinary(this, issueTime1.Month | 0x10); // 月
				Add([0, 0]); // 予備

				// 固定符号
				Add(fixedPattern);

				// 発表時刻
				var issueTime2 = i % 2 == 0 ? issueTime : issueTime.Minute < 10 ? issueTime.AddHours(-1) : issueTime.Minute < 50 ? issueTime : issueTime.AddHours(1);
				Add([0, 1, 1]); // 識別符
				JapanEmergencyWarningSignal.Add5DigitBinary(this, issueTime2.Hour ^ 0b11000); // 時
				// As with the date, odd blocks shift the hour only within ten minutes of the hour
				// boundary, so elsewhere this flag is 0.
				Add((byte)(issueTime == issueTime2 ? 0 : 1)); // 真偽符
				// Only the year's last digit is sent, offset into 21..30; for 2024, (2024 - 1985)
				// % 10 + 21 = 30.
				JapanEmergencyWarningSignal.Add5DigitBinary(this, (issueTime2.Year - 1985) % 10 + 21); // 年の 1 の位
				Add([0, 0]); // 予備
			}
		}
	}
}
