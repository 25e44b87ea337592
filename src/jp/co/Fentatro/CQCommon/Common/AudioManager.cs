/*
 * Keeps a table from SFX ids to clip names and a list of enabled BGM groups, and plays them
 * through SoundManager from static methods that go through Instance. Init passes on to the
 * IAudioSettings component on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// SFX の ID と BGM グループを管理し、SoundManager で再生する
	/// </summary>
	public class AudioManager : SingletonMonoBehaviour<AudioManager>
	{
		public const int TYPE_SFX = 0;
		public const int TYPE_SOUND = 1;

		private Dictionary<int, string> sfx = new Dictionary<int, string>();
		private List<string> sounds = new List<string>();

		public void Init()
		{
			GetComponent<IAudioSettings>().Init();
		}

		public void AddSFX(int id, string clipName)
		{
			sfx[id] = clipName;
		}

		public void AddSound(string group)
		{
			sounds.Add(group);
		}

		public void RemoveSound(string group)
		{
			sounds.Remove(group);
		}

		public static void PlaySFX(int id)
		{
			SoundManager.PlaySFX(Instance.sfx[id]);
		}

		public static void PlaySound(string group)
		{
			// Groups never added play nothing; a group added twice needs two removals before it
			// stops playing.
			if (Instance.sounds.Contains(group))
			{
				SoundManager.PlayConnection(group);
			}
		}

		public static void SetVolumeSFX(float volume)
		{
			SoundManager.SetVolumeSFX(volume);
		}
	}
}
