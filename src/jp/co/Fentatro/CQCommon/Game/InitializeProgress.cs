/*
 * Polls each frame until the initializer reports ready, then calls onComplete once; a handler
 * attached after that never runs.
 */
using System;
using UnityEngine;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// SingletonInitializer の初期化完了を一度だけ通知する
	/// </summary>
	public class InitializeProgress : MonoBehaviour
	{
		public Action onComplete;

		private bool completed;

		private void Update()
		{
			if (completed || !SingletonInitializer.Instance.IsInitialized)
			{
				return;
			}
			completed = true;
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
