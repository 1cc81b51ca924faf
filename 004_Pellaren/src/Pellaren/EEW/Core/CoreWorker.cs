using Pellaren.Common.Buffers;
using Pellaren.EEW.Colors;
using Pellaren.EEW.Core.Resampler;
using Pellaren.EEW.Core.Source;
using Pellaren.EEW.Report;
using Pellaren.EEW.TTS;
using Pellaren.EEW.Tweening;
using System;
using System.Text.Json;

namespace Pellaren.EEW.Core {
	public partial class CoreWorker : IDisposable {
		/// <summary>
		/// Holds a worker reference as both a unit key and a group key, keyed by record equality on
		/// that reference.
		/// </summary>
		private sealed record WorkerUnitKey(object Worker) : IReportUnitKey, IReportGroupKey { }
	}
}
