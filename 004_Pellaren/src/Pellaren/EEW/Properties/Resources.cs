namespace Pellaren.EEW.Properties {
	/// <summary>
	/// Messages of exceptions thrown by the generator lookup.
	/// </summary>
	internal static class Resources {
		internal const string ExceptionMsg_NotGeneratableType1 = "No generator can generate a value from {0}.";
	}
}
