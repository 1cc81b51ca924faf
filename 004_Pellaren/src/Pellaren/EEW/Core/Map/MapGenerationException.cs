using System;

namespace Pellaren.EEW.Core.Map {
	/// <summary>
	/// The exception that is thrown when an error occurred while generating the map.
	/// </summary>
	[Serializable]
	[Obsolete("Use GenerationException.")]
	public class MapGenerationException : Exception {
		/// <summary>Initializes a new instance of the <see cref="Exception" /> class.</summary>
		public MapGenerationException() { }
		/// <summary>Initializes a new instance of the <see cref="Exception" /> class with a specified error message.</summary>
		/// <param name="message">The message that describes the error.</param>
		public MapGenerationException(string? message) : base(message) { }
		/// <summary>Initializes a new instance of the <see cref="Exception" /> class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="inner">The exception that is the cause of the current exception, or a <see langword="null" /> reference if no inner exception is specified.</param>
		public MapGenerationException(string? message, Exception? inner) : base(message, inner) { }
	}
}
