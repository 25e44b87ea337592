/*
 * On Start it downloads the subclass's check URL once and raises OnEnablePublish only when the
 * request has no error and the body is exactly "1"; any other body, including "1" with whitespace,
 * raises nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// 公開可否をサーバーに問い合わせ、"1" なら OnEnablePublish を発行する
	/// </summary>
	public abstract class BasePublishChecker<T> : SingletonMonoBehaviour<T> where T : MonoBehaviour
	{
		public UnityEvent OnEnablePublish = new UnityEvent();

		private IEnumerator Start()
		{
			WWW www = new WWW(GetCheckURL());
			yield return www;
			if (string.IsNullOrEmpty(www.error) && www.text == "1")
			{
				OnEnablePublish.Invoke();
			}
		}

		public abstract string GetCheckURL();
	}
}
