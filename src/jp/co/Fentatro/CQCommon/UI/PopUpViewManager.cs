/*
 * Open activates the GameObject; Close deactivates it and then raises OnClose.
 */
using UnityEngine;
using UnityEngine.Events;

namespace jp.co.Fentatro.CQCommon.UI
{
	/// <summary>
	/// ポップアップの基底
	/// </summary>
	public class PopUpViewManager : MonoBehaviour
	{
		public UnityEvent OnClose = new UnityEvent();

		public void Open()
		{
			gameObject.SetActive(true);
		}

		public virtual void Close()
		{
			gameObject.SetActive(false);
			OnClose.Invoke();
		}
	}
}
