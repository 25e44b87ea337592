/*
 * Keeps one PlayData for the whole app. It is read from PlayerPrefs on first access, or created
 * new when none is stored, and Save writes it back as JSON.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// PlayData を PlayerPrefs に読み書きする
	/// </summary>
	public class PlayDataManager : SingletonMonoBehaviour<PlayDataManager>
	{
		private const string PlayDataKey = "PlayData";

		private PlayData data;

		public PlayData Data
		{
			get
			{
				if (data == null)
				{
					data = PlayerPrefs.HasKey(PlayDataKey) ? JsonUtility.FromJson<PlayData>(PlayerPrefs.GetString(PlayDataKey)) : new PlayData();
				}
				return data;
			}
		}

		public void Save(string scene, Dictionary<string, object> values)
		{
			foreach (var value in values)
			{
				Data.Save(scene, value.Key, value.Value);
			}
			// Every scene's data is written back together, not only the scene passed in.
			PlayerPrefs.SetString(PlayDataKey, JsonUtility.ToJson(Data));
			PlayerPrefs.Save();
		}
	}
}
