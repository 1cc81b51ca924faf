using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Speech.Tts;
using Android.Views.Accessibility;
using Pellaren.EEW.Core;
using Pellaren.EEW.Report;
using Pellaren.EEW.TTS;
using System;
using System.Globalization;
using System.Threading;

namespace Pellaren.EEW.Android {
	internal sealed class TTSWorker : Core.Audio.TTSWorker {
		private readonly TextToSpeech _tts;
		private readonly TTSInitListener _ttsInitListener;
		public TTSWorker(Context context, global::Android.Content.Res.AssetManager assets) : base(CreateSoundPlayer(assets)) {
			// Speech output uses the voice stream setting read at construction; later changes to
			// that setting do not reach this instance.
			_tts = new(context, _ttsInitListener = new(this));
			using var attrsBuilder = new AudioAttributes.Builder();
			using var attrs = attrsBuilder
				.SetContentType(AudioContentType.Speech)
				.SetUsage(SharedSettings.Instance.TTSStream)!
				.Build()!;
			_tts.SetAudioAttributes(attrs);
		}
		private static SoundPlayer? CreateSoundPlayer(global::Android.Content.Res.AssetManager assets) {
			try {
				return new(assets, SharedSettings.Instance.SoundStream);
			} catch (System.InvalidOperationException) {
				return null;
			}
		}
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			// Managed TTS objects are released only on explicit disposal, not from the finalizer.
			if (!disposing) return;
			_tts.Dispose();
			_ttsInitListener.Dispose();
		}

		public override void PushEntry(TTSEntry entry) {
			// Entries arriving during quiet hours are discarded, not queued for later.
			if (SharedSettings.Instance.IsSilentPeriod()) return;
			base.PushEntry(entry);
		}
		private volatile bool _ttsReady = false;
		protected override bool IsSpeaking() => _tts.IsSpeaking;
		protected override void StopCurrent() => _tts.Stop();
		protected override void BeginSpeak(CultureInfo culture, string content) {
			while (!_ttsReady) Thread.Sleep(50);
			_tts.SetLanguage(Java.Util.Locale.ForLanguageTag(culture.Name));
			_tts.Speak(content, QueueMode.Add, null, "report");
		}

		private sealed class TTSInitListener : Java.Lang.Object, TextToSpeech.IOnInitListener {
			private readonly TTSWorker _worker;
			public TTSInitListener(TTSWorker worker) {
				_worker = worker;
			}
			/// <summary>
			/// Any init status, failure included, marks the engine ready.
			/// </summary>
			public void OnInit([GeneratedEnum] OperationResult status) => _worker._ttsReady = true;
		}
	}
}
