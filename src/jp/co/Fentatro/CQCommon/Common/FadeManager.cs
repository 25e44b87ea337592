/*
 * Switches scenes behind a fade: fade out, then load (taking SceneLoader's preload when asked for
 * and matching, otherwise a fresh async load), then fade in over the same interval.
 */
using System.Collections;
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// フェードを挟んでシーンを切り替える
	/// </summary>
	public class FadeManager : SingletonMonoBehaviour<FadeManager>
	{
		public void LoadLevel(string scene, float interval, bool useLoader)
		{
			OverlayManager.Instance.FadeOut(() => StartCoroutine(Load(scene, interval, useLoader)), interval);
		}

		private IEnumerator Load(string scene, float interval, bool useLoader)
		{
			// TakeOperation clears the stored preload even when the name does not match.
			AsyncOperation operation = useLoader ? SceneLoader.Instance.TakeOperation(scene) : null;
			if (operation == null)
			{
				operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene);
			}
			operation.allowSceneActivation = true;
			yield return operation;
			OverlayManager.Instance.FadeIn(null, interval);
		}
	}
}
