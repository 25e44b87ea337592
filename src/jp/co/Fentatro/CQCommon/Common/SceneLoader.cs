/*
 * Preloads one scene with activation held back, so FadeManager can later take the operation and
 * finish it. Only one preload is kept, and a new LoadAsync replaces it.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// 次のシーンを有効化を保留したまま先読みする
	/// </summary>
	public class SceneLoader : SingletonMonoBehaviour<SceneLoader>
	{
		private string sceneName;
		private AsyncOperation operation;

		public void LoadAsync(string scene)
		{
			sceneName = scene;
			operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene);
			operation.allowSceneActivation = false;
		}

		/// <summary>
		/// そのシーンの先読みを渡す（なければ null）
		/// </summary>
		public AsyncOperation TakeOperation(string scene)
		{
			AsyncOperation taken = scene == sceneName ? operation : null;
			sceneName = null;
			operation = null;
			return taken;
		}
	}
}
