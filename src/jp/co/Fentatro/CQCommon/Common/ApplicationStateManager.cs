/*
 * Tells whether this launch is the first: Awake checks the booted key before setting and saving
 * it, so later launches report false.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// アプリの状態（初回起動か）
	/// </summary>
	public class ApplicationStateManager : SingletonMonoBehaviour<ApplicationStateManager>
	{
		private const string BootedKey = "ApplicationStateManager.booted";

		private bool firstBoot;

		private void Awake()
		{
			firstBoot = !PlayerPrefs.HasKey(BootedKey);
			PlayerPrefs.SetInt(BootedKey, 1);
			PlayerPrefs.Save();
		}

		public bool IsFirstBoot()
		{
			return firstBoot;
		}
	}
}
