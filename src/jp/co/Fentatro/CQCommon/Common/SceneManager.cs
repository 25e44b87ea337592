/*
 * Base for scene managers: Start gives the shared PlayData to every active IPlayDataControl, and
 * Save asks each of them to save. The controls are searched for again on every call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// シーン管理の基底：開始時にシーン内の IPlayDataControl へプレイデータを渡す
	/// </summary>
	public class SceneManager<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
	{
		protected virtual void Start()
		{
			Load();
		}

		public void Load()
		{
			PlayData data = PlayDataManager.Instance.Data;
			foreach (var control in Controls())
			{
				control.LoadData(data);
			}
		}

		public void Save()
		{
			foreach (var control in Controls())
			{
				control.SaveData();
			}
		}

		private IEnumerable<IPlayDataControl> Controls()
		{
			return FindObjectsOfType<MonoBehaviour>().OfType<IPlayDataControl>();
		}
	}
}
