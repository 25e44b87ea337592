/*
 * Per-scene key-value store that keeps each value as a JSON string; Load returns defaultValue when
 * the scene or the key is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// シーン名とキーごとに保存する値（JSON）
	/// </summary>
	[Serializable]
	public class PlayData
	{
		public Dictionary<string, Dictionary<string, string>> values = new Dictionary<string, Dictionary<string, string>>();

		public T Load<T>(string scene, string key, T defaultValue)
		{
			Dictionary<string, string> keys;
			string json;
			if (values.TryGetValue(scene, out keys) && keys.TryGetValue(key, out json))
			{
				return JsonUtility.FromJson<T>(json);
			}
			return defaultValue;
		}

		public void Save(string scene, string key, object value)
		{
			if (!values.ContainsKey(scene))
			{
				// A scene's table is created on its first save, and saving a key again overwrites
				// it.
				values[scene] = new Dictionary<string, string>();
			}
			values[scene][key] = JsonUtility.ToJson(value);
		}
	}
}
