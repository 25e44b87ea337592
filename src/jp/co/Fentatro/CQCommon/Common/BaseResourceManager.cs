/*
 * Loads character, stage and other prefabs from Resources by path, and builds file paths under
 * persistentDataPath for collection captures and SNS images. T lets each subclass act as its own
 * singleton while serving IResourceManager.
 */
using System.IO;
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// Resources からのプレハブ読み込みと保存画像のパス
	/// </summary>
	public class BaseResourceManager<T> : SingletonMonoBehaviour<T>, IResourceManager where T : MonoBehaviour
	{
		public GameObject LoadCharacter(string path)
		{
			return Resources.Load<GameObject>(path);
		}

		public GameObject LoadStage(string path)
		{
			return Resources.Load<GameObject>(path);
		}

		public GameObject LoadResourceObject(string path)
		{
			return Resources.Load<GameObject>(path);
		}

		public string GetCollectionItemCapturePath(int id, bool isComplete)
		{
			// Id 3 gives collection_3_complete.png when complete and collection_3_notcomplete.png
			// when not.
			return Path.Combine(Application.persistentDataPath, string.Format("collection_{0}_{1}.png", id, isComplete ? "complete" : "notcomplete"));
		}

		public string GetCompleteCollectionItemCapturePath(int id)
		{
			return GetCollectionItemCapturePath(id, true);
		}

		public string GetNotCompleteCollectionItemCapturePath(int id)
		{
			return GetCollectionItemCapturePath(id, false);
		}

		public string GetSNSPath(int id)
		{
			return Path.Combine(Application.persistentDataPath, string.Format("sns_{0}.png", id));
		}
	}
}
