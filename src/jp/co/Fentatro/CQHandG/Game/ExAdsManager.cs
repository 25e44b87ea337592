/*
 * Extends the ad manager with a saved cooldown timer for movie ads and registers the ad components
 * found among its children. LoadData restores the timer and saves it back at once. Play binds the
 * completion callback for the chosen movie type before starting playback. The ad components are
 * initialised only once the publish checker raises OnEnablePublish.
 */
using System;
using System.Collections.Generic;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.UI;
using jp.co.Fentatro.CQHandG.MasterData;
using UnityEngine;

namespace jp.co.Fentatro.CQHandG.Game
{
	public class ExAdsManager : AdsManager, IPlayDataControl
	{
		[SerializeField]
		private GameObject giveBonusItemInfo;
		
		private GameTimer adMoviePlayTimer = new GameTimer();
		private int adMoviePlayInterval;
		private bool isClicked;
		
		protected override void Initialize()
		{
			base.Initialize ();
			adMoviePlayInterval = ((GameSystemMaster)SingletonMonoBehaviour<MasterDataManager>.Instance.GameSystem).adMoviePlayInterval;
		}

		public int GetMovieTriggerInterval()
		{
			// Gives the seconds left until the next movie may play: an interval of 600 with 250
			// seconds elapsed gives 350, and the value goes negative once the interval has passed.
			int diffSeconds = Mathf.FloorToInt((float)adMoviePlayTimer.GetTotalSeconds ());
			return adMoviePlayInterval - diffSeconds;
		}
		
		public override void LoadData(PlayData data)
		{
			base.LoadData(data);
			
			string sceneName = this.GetType().FullName;
			GameTimer initialTimer = new GameTimer();
			// 初回起動時はすぐに再生できるように現在時刻より広告再生インターバル秒数分過去の時刻をセットしておく
			initialTimer.time = DateTime.Now.AddSeconds(-1 * adMoviePlayInterval);
			// The key prefix is this type's full name, and LoadData and SaveData must use the same
			// prefix and key for the timer to be read back.
			adMoviePlayTimer = data.Load<GameTimer>(sceneName, "adMoviePlayTimer", initialTimer);
			
			// ロード後にはタイマーの開始をセーブしておく
			SaveData();
		}
		
		public override void SaveData()
		{
			base.SaveData();

			string sceneName = this.GetType().FullName;
			PlayDataManager playDataManager = SingletonMonoBehaviour<PlayDataManager>.Instance;
			playDataManager.Save(sceneName, new Dictionary<string, object>(){
				{"adMoviePlayTimer", adMoviePlayTimer}
			});
		}	
		
		#region 動画広告系処理
		
		/// <summary>
		/// Inits the ad.
		/// </summary>
		public override void InitializeAd()
		{
            AndCController[] list = this.gameObject.GetComponentsInChildren<AndCController>();
            foreach (AndCController item in list)
            {
                // Components are keyed by GameObject name, and Play looks them up by that name.
                _adList.Add(item.name, item);
            }

			AMoAdController[] alist = this.gameObject.GetComponentsInChildren<AMoAdController>();
			foreach (AMoAdController item in alist)
			{
				_amoadList.Add(item.name, item);
			}
			
			Astro.Ads.UnityAdsPlayer[] uAdslist = this.gameObject.GetComponentsInChildren<Astro.Ads.UnityAdsPlayer>();
			foreach (Astro.Ads.UnityAdsPlayer item in uAdslist)
			{
				_unityAdsList.Add(item.name, item);
			}

			SingletonMonoBehaviour<AdsPublishChecker>.Instance.OnEnablePublish.AddListener (() => {

				foreach (AndCController item in list)
				{
					item.Init();
				}

				foreach (AMoAdController item in alist)
				{
					item.Init();
				}

				foreach (Astro.Ads.UnityAdsPlayer item in uAdslist)
				{
					item.Init();
				}
				BaseInGameSceneManager CurrentScene = SingletonMonoBehaviour<BaseInGameSceneManager>.Instance;
				// The banner is shown only when a scene manager instance exists and this is not
				// the first boot.
				if(CurrentScene != null &&(!SingletonMonoBehaviour<ApplicationStateManager>.Instance.IsFirstBoot())){
					BannerShow();
				}
			});
		}
        /// <summary>
        /// 動画広告を再生する
        /// </summary>
        public override void Play(string objName, MovieType type = MovieType.UnityAds)
		{
			if (type == MovieType.UnityAds || type == MovieType.UnityAds4BillingItem) {
				if (_unityAdsList.ContainsKey (objName)) {
					Astro.Ads.UnityAdsPlayer _entity = _unityAdsList [objName];
					if (type == MovieType.UnityAds4BillingItem) {
						// Clearing the handler before subscribing leaves exactly one completion
						// handler, so repeated Play calls do not stack callbacks.
						_entity.complete = null;
						_entity.complete += () => {
							// Only the billing-item variant gives the bonus item and restarts the
							// cooldown, then saves the timer at once.
							SingletonMonoBehaviour<OverlayManager>.Instance.AddItem(giveBonusItemInfo);
							adMoviePlayTimer.ResetTimer();
							SaveData();
						};
					}else{
						_entity.complete = null;
						_entity.complete += () => {
							SingletonMonoBehaviour<BaseInGameSceneManager>.Instance.StartBonus(false);
						};
					}

					_entity.video_start ();
				}
			}
		}
		#endregion
	}
}
