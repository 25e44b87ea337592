/*
 * Stacks popups as children and fades the screen with a black image. AddItem keeps the prefab's
 * local layout under this object. FadeOut and FadeIn each start one coroutine, using fadeTime when
 * time is left out or negative.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// ポップアップの重ね表示と画面フェード
	/// </summary>
	public class OverlayManager : SingletonMonoBehaviour<OverlayManager>
	{
		[SerializeField]
		private Image fadeImage;

		[SerializeField]
		private float fadeTime = 0.5f;

		public GameObject AddItem(GameObject prefab)
		{
			GameObject item = Instantiate(prefab);
			item.transform.SetParent(transform, false);
			return item;
		}

		public void FadeOut(Action onComplete, float time = -1f)
		{
			StartCoroutine(Fade(0f, 1f, time < 0 ? fadeTime : time, onComplete));
		}

		public void FadeIn(Action onComplete, float time = -1f)
		{
			StartCoroutine(Fade(1f, 0f, time < 0 ? fadeTime : time, onComplete));
		}

		private IEnumerator Fade(float from, float to, float time, Action onComplete)
		{
			fadeImage.gameObject.SetActive(true);
			// Alpha moves linearly with frame time: fading out over 1 s with 0.25 s frames gives
			// 0, 0.25, 0.5 and 0.75, then exactly 1 after the loop; a zero time skips the loop.
			for (float t = 0; t < time; t += Time.deltaTime)
			{
				fadeImage.color = new Color(0, 0, 0, from + (to - from) * t / time);
				yield return null;
			}
			fadeImage.color = new Color(0, 0, 0, to);
			// After fading out the image stays active and keeps the screen covered; fading in
			// hides it.
			fadeImage.gameObject.SetActive(to > 0);
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
