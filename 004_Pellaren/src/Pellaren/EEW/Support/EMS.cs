/*
 * Pairs a culture with a settable scale; record equality compares both.
 */
using System.Globalization;

namespace Pellaren.EEW.Support {
	public record EMS(CultureInfo Culture) {
		public int Scale { get; set; }
	}
}
