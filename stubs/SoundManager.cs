// Stand-in for the SoundManager audio asset (third-party, not available here): SFX groups, clips by
// name and music connections per level. Playing writes a log line; volumes are kept.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SoundConnection
{
	public string level;
	public List<AudioClip> soundsToPlay;

	public SoundConnection(string level, params AudioClip[] clips)
	{
		this.level = level;
		soundsToPlay = new List<AudioClip>(clips);
	}
}

public static class SoundManager
{
	static readonly HashSet<string> groups = new HashSet<string>();
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	static readonly List<SoundConnection> connections = new List<SoundConnection>();
	static float volumeMusic = 1f, volumeSFX = 1f;

	internal static void Clear()
	{
		groups.Clear();
		clips.Clear();
		connections.Clear();
		volumeMusic = volumeSFX = 1f;
	}

	public static bool GroupNameIsValid(string group) { return groups.Contains(group); }
	public static void CreateSFXGroup(string group) { groups.Add(group); }
	public static bool ClipNameIsValid(string clipName) { return clips.ContainsKey(clipName); }

	/// <summary>The clip, named clipName, read from the sound file at path.</summary>
	public static AudioClip Load(string clipName, string path)
	{
		Debug.Log("SoundManager: load " + clipName + " from " + path);
		// Gives a new empty clip carrying only the name, not the file's audio as the asset's Load
		// does.
		return Resources.Load<AudioClip>(path) == null ? null : new AudioClip { name = clipName };
	}

	/// <summary>
	/// The group is ignored and the clip is kept by name only, where the asset files it under that
	/// group.
	/// </summary>
	public static void SaveSFX(AudioClip clip, string group) { clips[clip.name] = clip; }

	public static SoundConnection GetSoundConnectionForThisLevel(string level) { return connections.FirstOrDefault(c => c.level == level); }
	public static int SoundConnectionsContainsThisLevel(string level) { return connections.FindIndex(c => c.level == level); }
	public static void RemoveSoundConnectionForLevel(string level) { connections.RemoveAll(c => c.level == level); }
	public static void AddSoundConnection(SoundConnection connection) { connections.Add(connection); }

	public static void PlaySFX(string clipName)
	{
		Debug.Log(string.Format("SoundManager: SFX {0} at volume {1}", clipName, volumeSFX));
	}

	public static void PlayConnection(string level)
	{
		var c = GetSoundConnectionForThisLevel(level);
		Debug.Log(string.Format("SoundManager: music {0} [{1}] at volume {2}", level, string.Join(", ", c.soundsToPlay.Select(s => s.name)), volumeMusic));
	}

	public static void SetVolumeMusic(float volume) { volumeMusic = volume; }
	public static void SetVolumeSFX(float volume) { volumeSFX = volume; }
	public static float GetVolumeMusic() { return volumeMusic; }
	public static float GetVolumeSFX() { return volumeSFX; }
}
