using Pellaren.EEW.TTS;

namespace Pellaren.EEW.Core {
	/// <summary>
	/// Speaks the entries the engine makes.
	/// </summary>
	public interface ITTSWorker {
		void PushEntry(TTSEntry entry);
	}
}
