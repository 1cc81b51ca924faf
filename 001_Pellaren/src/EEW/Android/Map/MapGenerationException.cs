/*
 * Raised when map elements cannot be built for an event, wrapping the underlying failure.
 */
using System;

namespace Pellaren.EEW.Android.Map {
	[Serializable]
	public class MapGenerationException : Exception {
		public MapGenerationException() { }
		public MapGenerationException(string message) : base(message) { }
		public MapGenerationException(string message, Exception innerException) : base(message, innerException) { }
	}
}
