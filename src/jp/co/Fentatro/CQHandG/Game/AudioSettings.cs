/*
 * Reads the audio master sheet from Resources and registers each row with SoundManager and
 * AudioManager. TYPE_SFX rows become clips in named SFX groups. A group is created on first use, a
 * clip is loaded once per clip name, and each row's id is then mapped in AudioManager. TYPE_SOUND
 * rows are appended to the sound connection of their group, so several rows sharing one group
 * build a clip list in row order. Rows of any other type are skipped.
 */
using UnityEngine;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQHandG.Game
{
    public class AudioSettings : MonoBehaviour, IAudioSettings
    {
        /// <summary>
        /// Audio関連をデータベースから入れて、再生できるように準備
        /// オーディオファイルを取る
        /// </summary>
        public virtual void Init()
        {
            Debug.Log("AudioDataMaster Init.");

            Entity_audio audioData = Resources.Load("MasterData/Sounds") as Entity_audio;
            foreach(var param in audioData.sheets[0].list)
            {
                if (param.type == AudioManager.TYPE_SFX)
                {
                    if (!SoundManager.GroupNameIsValid(param.group))
                    {
                        SoundManager.CreateSFXGroup(param.group);
                    }
                    if (!SoundManager.ClipNameIsValid(param.clipname))
                    {
                        AudioClip clip = SoundManager.Load(param.clipname, param.path);
                        SoundManager.SaveSFX(clip, param.group);
                    }
                    SingletonMonoBehaviour<AudioManager>.Instance.AddSFX(param.id, param.clipname);
                }
                else if (param.type == AudioManager.TYPE_SOUND)
                {
                    AudioClip clip = SoundManager.Load(param.clipname, param.path);
                    SoundConnection connection = SoundManager.GetSoundConnectionForThisLevel(param.group);
                    AudioClip[] clips = null;
                    if (connection == null)
                    {
                        clips = new AudioClip[1];
                        clips[0] = clip;
                    }
                    else
                    {
                        // Rebuilds the group's clip array one element longer, with the existing
                        // clips in their order and the new clip last; two stored clips give a
                        // three-element array with the new clip at index 2.
                        clips = new AudioClip[connection.soundsToPlay.Count + 1];
                        connection.soundsToPlay.CopyTo(clips);
                        clips[connection.soundsToPlay.Count] = clip;
                    }
                    connection = new SoundConnection(param.group, clips);
                    // The old connection and its AudioManager entry are removed before the rebuilt
                    // one is added, so each group keeps one connection and one entry.
                    int index = SoundManager.SoundConnectionsContainsThisLevel(param.group);
                    if (index != -1)
                    {
                        SoundManager.RemoveSoundConnectionForLevel(param.group);
                        SingletonMonoBehaviour<AudioManager>.Instance.RemoveSound(param.group);
                    }
                    SoundManager.AddSoundConnection(connection);
                    SingletonMonoBehaviour<AudioManager>.Instance.AddSound(param.group);
                }
            }
        }
    }
}
