using Pellaren.EEW.Report;
using System;

namespace Pellaren.EEW.Core {
	/// <summary>
	/// Report unit/group key of a worker exception.
	/// </summary>
	public sealed record WorkerUnitKey(
		/// <summary>
		/// The worker.
		/// </summary>
		object Worker,
		/// <summary>
		/// The exception.
		/// </summary>
		Exception Exception = null
	) : IReportUnitKey, IReportGroupKey;
}
