/*
 * Plays bundled sound assets through the shared player, trying the AAudio engine on API level 28
 * and later ahead of OpenSL ES.
 */
using Android.Content.Res;
using Android.Media;
using Pellaren.Audio;
using System;
using System.Collections.Generic;
using System.IO;

namespace Pellaren.EEW.Android {
	internal sealed class SoundPlayer : Core.Audio.SoundPlayer {
		private AssetManager _assets;
		public SoundPlayer(AssetManager assets, AudioUsage usage) : base(GetEngineList(), usage) => _assets = assets;

		private static List<System.Type> GetEngineList() {
			List<System.Type> ret = new();
			if (OperatingSystem.IsAndroidVersionAtLeast(28))
				ret.Add(typeof(Pellaren.Audio.AAudio.AAudioManager));
			ret.Add(typeof(Pellaren.Audio.OpenSLES.Engine));
			return ret;
		}
		/// <summary>
		/// Resolves a name to sounds/&lt;name&gt;.ogg in the assets; a missing asset returns null
		/// instead of throwing.
		/// </summary>
		protected override Stream? Open(string path) {
			try {
				return _assets.Open(Path.Combine("sounds", path + ".ogg"));
			} catch (Java.IO.IOException) {
				return null;
			}
		}
	}
}
