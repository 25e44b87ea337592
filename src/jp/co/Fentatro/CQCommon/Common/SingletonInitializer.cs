/*
 * Keeps its GameObject alive across scene loads and, in Awake, initializes the master data and
 * then the audio singletons before setting IsInitialized, which InitializeProgress polls each
 * frame.
 */
using UnityEngine;

namespace jp.co.Fentatro.CQCommon.Common
{
	/// <summary>
	/// シングルトン群をシーンを跨いで保持し、マスターデータとサウンドを準備する
	/// </summary>
	public class SingletonInitializer : SingletonMonoBehaviour<SingletonInitializer>
	{
		public bool IsInitialized { get; private set; }

		public IResourceManager ResourceManager
		{
			get { return GetComponentInChildren<IResourceManager>(); }
		}

		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
			MasterDataManager.Instance.Init();
			AudioManager.Instance.Init();
			IsInitialized = true;
		}
	}
}
