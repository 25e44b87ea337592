/*
 * Keeps ad controllers in three protected dictionaries keyed by object name. The virtual
 * Initialize runs from Awake and InitializeAd from Start, so InitializeAd runs after the Awake of
 * scene objects. ShowInst shows one interstitial by name and BannerShow shows every banner; the
 * other virtual hooks are empty here.
 */
using System.Collections.Generic;
using jp.co.Fentatro.CQCommon.Common;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// 広告オブジェクト（インタースティシャル・バナー・動画）を名前で管理する
	/// </summary>
	public class AdsManager : SingletonMonoBehaviour<AdsManager>
	{
		protected Dictionary<string, AndCController> _adList = new Dictionary<string, AndCController>();
		protected Dictionary<string, AMoAdController> _amoadList = new Dictionary<string, AMoAdController>();
		protected Dictionary<string, Astro.Ads.UnityAdsPlayer> _unityAdsList = new Dictionary<string, Astro.Ads.UnityAdsPlayer>();

		private void Awake()
		{
			Initialize();
		}

		private void Start()
		{
			InitializeAd();
		}

		protected virtual void Initialize()
		{
		}

		public virtual void LoadData(PlayData data)
		{
		}

		public virtual void SaveData()
		{
		}

		public virtual void InitializeAd()
		{
		}

		public virtual void Play(string objName, MovieType type = MovieType.UnityAds)
		{
		}

		public void ShowInst(string name)
		{
			AndCController ad;
			// An unknown name does nothing.
			if (_adList.TryGetValue(name, out ad))
			{
				ad.Show();
			}
		}

		public void BannerShow()
		{
			foreach (var banner in _amoadList.Values)
			{
				banner.Show();
			}
		}
	}
}
