/*
 * Holds a culture and a mutable priority offset, zero by default. As a record, equality compares
 * both fields.
 */
using System.Globalization;

namespace Pellaren.EEW.Core {
	public record TTSCultureConfig : IEquatable<TTSCultureConfig> {
		private readonly CultureInfo culture;
		public TTSCultureConfig(CultureInfo culture) {
			this.culture = culture;
		}
		public CultureInfo Culture => culture;
		private int priorityOffset = 0;
		public int PriorityOffset { get => priorityOffset; set => priorityOffset = value; }
	}
}
