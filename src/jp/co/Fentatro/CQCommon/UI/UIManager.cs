/*
 * Sets interactable on every Button under the main UI object; the default lookup skips buttons on
 * inactive objects.
 */
using UnityEngine;
using UnityEngine.UI;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.UI
{
	public class UIManager : SingletonMonoBehaviour<UIManager>
	{
		public enum UIType
		{
			Main
		}

		[SerializeField]
		private GameObject mainUI;

		/// <summary>
		/// UI 下のボタンをまとめて操作可否にする
		/// </summary>
		public void SetInteractable(UIType type, bool interactable)
		{
			foreach (var button in mainUI.GetComponentsInChildren<Button>())
			{
				button.interactable = interactable;
			}
		}
	}
}
