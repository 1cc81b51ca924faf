namespace Pellaren.EEW {
	/// <summary>
	/// A fault of a source worker on the client's side (a request the source refuses), which the
	/// app does not offer to report.
	/// </summary>
	public class SourceWorkerClientException(string? message, Exception? innerException = null) : Exception(message, innerException);
}
