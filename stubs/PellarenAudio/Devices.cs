// Stand-in for the two output engines of the maker's audio library: Pellaren.Audio.AAudio
// (Android 9 and later) and Pellaren.Audio.OpenSLES. This machine has neither, so both are plain
// devices: a clip is taken to its end and nothing is played or written.
using System.IO;

namespace Pellaren.Audio.AAudio {
	public sealed class AAudioManager : IAudioDeviceManager {
		public void Play(Stream clip, AudioUsage usage) => clip.CopyTo(Stream.Null);
		public void Dispose() { }
	}
}

namespace Pellaren.Audio.OpenSLES {
	public sealed class Engine : IAudioDeviceManager {
		public void Play(Stream clip, AudioUsage usage) => clip.CopyTo(Stream.Null);
		public void Dispose() { }
	}
}
