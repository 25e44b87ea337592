/*
 * Runs the in-game scene on top of the base manager. It shows the stage model for the current
 * level and story route, turns small and large experience items into level progress, plays cut-ins
 * and runs the evolution sequence. Both item handlers spend an item, double the experience once
 * the story has been cleared at least once, add it to the level, and pass the result to DispCutin,
 * which plays a cut-in or closes a running one. The isMenuActive and m_bIsLongTap flags are shared
 * by the touch, release and cut-in finish handlers, and they block item input while a short-tap
 * cut-in is on screen.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.UI;
using jp.co.Fentatro.CQCommon.Analytics;
using jp.co.Fentatro.CQCommon.Game;

namespace jp.co.Fentatro.CQHandG.Game
{
	/// <summary>
	/// インゲーム管理
	/// </summary>
	public class InGameSceneManager : BaseInGameSceneManager
	{
        /// <summary>
        /// カットインパネル
        /// </summary>
        [SerializeField]
        private PopUpViewManager cutinPanel = null;

        /// <summary>
        /// キャラクター生成
        /// </summary>
        [SerializeField]
        private HandGCharacterSpowner characterSpowner = null;

        /// <summary>
        /// Every Button under this object is made non-interactable while a short-tap cut-in plays,
        /// and interactable again from the cut-in's OnFinish callback.
        /// </summary>
        [SerializeField]
        private GameObject menu = null;

        /// <summary>
        /// Fetched from cutinPanel the first time a cut-in starts and null before that, so the
        /// release and level-up paths check for null before closing it.
        /// </summary>
        private CutoinAnimation cutinAnimation;

        /// <summary>
        /// Set on each accepted small-item touch and cleared only in OnReleaseExpButton. While it
        /// is true, a touch event that is not a long tap is dropped.
        /// </summary>
        private bool m_bIsLongTap = false;  // ロングタップだった場合はtrue

        /// <summary>
        /// False while a short-tap cut-in runs. Both item handlers return early and the release
        /// handler does nothing until the cut-in's OnFinish sets it back to true.
        /// </summary>
        private bool isMenuActive = true;

		/// <summary>
		/// Soomlaのアイテムを渡す
		/// </summary>
		protected override Soomla.Store.IStoreAssets GetSoomlaAssets()
		{
			return new SoomlaAssets();
		}

        /// <summary>
        /// レベルアップ時の処理
        /// </summary>
        protected override void LevelUpEvent()
        {
            // Main UI input stays locked from here until the end of EvolutionEvent, which sets it
            // interactable again.
            UIManager.Instance.SetInteractable(UIManager.UIType.Main, false);
            // 時間停止
            ExpItemManager.Instance.Suspend();
            targetSpowner.EnemyClear();
            ExpItemManager.Instance.StockFullCharge();

        }
        
        protected override void Start()
        {
            // base.Start runs before the stage is shown. ShowStage then spawns the stage for the
            // level and route current at scene start.
            base.Start();
            ShowStage();

            // The cut-in panel starts hidden. DispCutin activates it and the OnFinish callback
            // hides it again.
            cutinPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// 進化表示
        /// </summary>
        /// <returns></returns>
        protected override System.Collections.IEnumerator EvolutionEvent()
        {
            yield return new WaitForSeconds(0.5f);

            //進化Stage切り替え
            var level = GameLevelManager.Instance.Level;
            var route = StoryRouteManager.Instance.storyRoute;
            // Uses the stage entry for level - 1, one below the level that ShowStage uses at the
            // end of this coroutine. For example, at level 5 the entry for 4 becomes the level-up
            // model.
            var character = MasterDataManager.Instance.StageMaster.Get(level - 1, route);
            if (OverlayManager.Instance.isActiveAndEnabled)
            {
                // OverlayManagerのイベントラグを防ぐために
                OverlayManager.Instance.enabled = false;
            }

            // Set back to ScreenState.Main near the end of this coroutine.
            screenState = ScreenState.LevelUp;
            if (BonusManager.Instance.IsBonusBannerDisplay)
            {
                // 進化中はボーナスバナーを閉じる
                BonusManager.Instance.CloseBonusBanner();
            }

            targetSpowner.StageClear();
            // The cast requires targetSpowner to be an ExTargetSpowner at runtime. Any other type
            // throws InvalidCastException here.
            var lvupItem = ((ExTargetSpowner)targetSpowner).LvupStageItemSpown(character);
            // With its NavMeshAgent disabled, the agent no longer moves the spawned model while it
            // is shown on the level-up stage.
            lvupItem.GetComponent<NavMeshAgent>().enabled = false;
            CameraChanger.Instance.MoveMainStageToLvUpStage();

            // Waits one frame after the camera switch before the current camera is read.
            yield return null;

            // Music is lowered to 0.2 and effects raised to 3 for the sequence. Both return to 1
            // after the fades.
            SoundManager.SetVolumeMusic(0.2f);
            AudioManager.SetVolumeSFX(3f);
            AudioManager.PlaySFX(106);

            Vector3 vec = new Vector3(0, 0, 10);
            var cam = CameraChanger.Instance.getCurrentCamera();
            // Moves the camera 10 units toward -z per frame until z is 20 or less. A camera at z =
            // 60 takes 4 frames. A camera already at or below 20 does not move.
            while (cam.transform.position.z > 20)
            {                
                cam.transform.position -= vec;
                yield return null;
            }

            Instantiate(levelupEffect, new Vector3(0, 1, 0), new Quaternion());

            yield return new WaitForSeconds(1f);
            AudioManager.PlaySFX(107);

            // A white material with zero alpha, used as a second overlay material on every
            // renderer of the model.
            var mat = new Material(Shader.Find("Sprites/Default"));
            mat.color = new Color(1, 1, 1, 0);

            var rends = lvupItem.GetComponentsInChildren<Renderer>();
            foreach(var rend in rends)
            {
                // Each renderer is given two materials: its own first material and the shared
                // overlay. Reading rend.materials creates per-renderer instances, which is why
                // they are destroyed one by one at the end.
                var mats = new Material[2];
                mats[0] = rend.materials[0];
                mats[1] = mat;
                rend.materials = mats;
            }
            yield return null;
            var color = new Color(0, 0, 0, 0.02f);
            // The fade-in adds 0.02 alpha per frame, so it reaches full white in about 50 frames.
            // The fade-out below removes it at the same rate.
            for(var alpha = 0f;alpha < 1f; alpha+=0.02f)
            {
                foreach (var rend in rends)
                {
                    rend.materials[1].color += color;
                }
                yield return null;
            }
            // SetNormal is called while the overlay is fully opaque, and the 1.5 second hold
            // follows before the fade-out.
            lvupItem.GetComponent<TargetController>().SetNormal();
            yield return new WaitForSeconds(1.5f);
            for (var alpha = 1f; alpha > 0f; alpha -= 0.02f)
            {
                foreach (var rend in rends)
                {
                    rend.materials[1].color -= color;
                }
                yield return null;
            }
            
            AudioManager.PlaySFX(111);
            yield return new WaitForSeconds(3f);
            // Restores everything the sequence changed: camera, characters, screen state, UI input
            // and the music and effect volumes.
            CameraChanger.Instance.MoveLvUpStageToMainStage();
            targetSpowner.CharacterActive();
            screenState = ScreenState.Main;
            UIManager.Instance.SetInteractable(UIManager.UIType.Main, true);
            SoundManager.SetVolumeMusic(1f);
            AudioManager.SetVolumeSFX(1f);
            // The instanced materials, the shared overlay and the level-up model are destroyed
            // before the stage for the new level is built.
            foreach (var rend in rends)
            {
                foreach (var material in rend.materials)
                {
                    Destroy(material);
                }
            }
            Destroy(mat);
            Destroy(lvupItem);
            ShowStage();
            characterSpowner.SpownCharacter();
            // Raised last, after the new stage and characters are in place.
            onFinishEvolution.Invoke();
        }

        /// <summary>
        /// 経験値アイテムを使用する
        /// </summary>
        public override void OnTouchSmallExpItemUseButton(bool _bIsLongTap)
        {
            // Example: after a long-tap event (true), a plain touch (false) is ignored until
            // OnReleaseExpButton clears m_bIsLongTap.
            if (isMenuActive == false || (m_bIsLongTap && !_bIsLongTap))
            {       // ①メニューに触れているか ②ロングタップ中(true)にロングタップ以外のイベント(false)が発行された場合
              return;
            }

            // The long-tap state is recorded before the possession check, so it also stays set
            // when no item is left.
            m_bIsLongTap = _bIsLongTap;

            if (ExpItemManager.Instance.HasPossessionItem(ExpItem.ItemType.Small) == false)
            {
                return;
            }
            
            int exp = ExpItemManager.Instance.UseItem(ExpItem.ItemType.Small);
            // After at least one full clear, experience is doubled. For example, 15 becomes 30.
            // CeilToInt has no effect on a doubled whole number.
            if (StoryRouteManager.Instance.clearCount > 0)
            {
                exp = Mathf.CeilToInt(exp * 2f);
            }
            bool levelup = GameLevelManager.Instance.AddExp(exp);
            // This is checked after the item is spent, so false means the item just used was the
            // last one.
            var hasItem = ExpItemManager.Instance.HasPossessionItem(ExpItem.ItemType.Small);
            AudioManager.PlaySFX(112);

            int level = GameLevelManager.Instance.Level;
            var route = StoryRouteManager.Instance.storyRoute;
            // On Route2 at level 6 the cut-in is shown with effect level 7. The real level in
            // GameLevelManager is not changed.
            if (route == StoryRouteManager.Route.Route2 && level == 6)
            {
                level = 7;
            }
            // The small item uses the SIMPLE effect, loop count -1 and no movie flag, so running
            // out of items here can show an interstitial ad.
            DispCutin(levelup, hasItem, exp, CutoinAnimation.EFFECT_ACTION.SIMPLE, level, -1, _bIsLongTap, false);
        }

        /// <summary>
        /// ボタンを離したイベント
        /// </summary>
        public override void OnReleaseExpButton()
        {
            // Ignored while the menu is locked by a short-tap cut-in. Otherwise it closes a
            // running cut-in and ends long-tap mode.
            if (isMenuActive)
            {
                if (cutinAnimation != null && cutinAnimation.IsAnimation())
                {
                    cutinAnimation.Close();
                }
                m_bIsLongTap = false;
            }
        }

        /// <summary>
        /// カットイン表示
        /// </summary>
        /// <param name="_bLevelUp">レベルアップフラグ（true：レベルアップ）</param>
        public void DispCutin(bool _bLevelUp, bool _bHasItem, int _iExp, CutoinAnimation.EFFECT_ACTION _eEffectAction, int _iEffectLevel,int _iCount, bool _bIsLongTap, bool _isMoviePlay)
        {
            // 経験値アイテムを使用したときの処理なので常に登録
            AddExpGaugeTargetExp(_iExp);

            // The interstitial ad is shown only when there was no level-up, no item is left and
            // the movie flag is off, which is the small-item path.
            if (!_bLevelUp && !_bHasItem && !_isMoviePlay)
            {
                AdsManager.Instance.ShowInst("ItemCountZeroInst");
            }

            if (_bLevelUp == false)
            {
                // A new cut-in starts only if none is animating. Extra calls during a cut-in only
                // add their experience to the gauge. OnFinish is replaced each time, and it
                // captures the arguments of the call that started the cut-in.
                if (cutinAnimation == null || cutinAnimation.IsAnimation() == false)
                {
                    cutinAnimation = cutinPanel.GetComponent<CutoinAnimation>();
                    cutinAnimation.OnFinish = () => {
                        // Only the large-item path, which passes the movie flag as true, adds the
                        // large-item-zero panel to the overlay when the stock runs out.
                        if (!_bLevelUp && !_bHasItem && _isMoviePlay)
                        {
                            var impression = OverlayManager.Instance.AddItem(largeItemZeroMoviePanel.gameObject);
                            impression.GetComponent<AdsPanelManager>().timing = AdsPanelManager.AdTiming.LargeExpItemZero;
                        }
                        // Long-tap cut-ins never locked the menu, so only short-tap cut-ins unlock
                        // the buttons and isMenuActive here.
                        if(!_bIsLongTap)
                        {
                            foreach(var button in menu.GetComponentsInChildren<Button>())
                            {
                                button.interactable = true;
                            }
                            isMenuActive = true;
                        }
                        cutinPanel.gameObject.SetActive(false);
                    };
                    cutinAnimation.SetEffectLevel(_eEffectAction, _iEffectLevel);

                    // The loop count comes from the caller: -1 for small items and 2 for large
                    // items.
                    cutinAnimation.SetLoop(_bIsLongTap,_iCount);
                    cutinAnimation.Reset();
                    cutinPanel.gameObject.SetActive(true);
                    if(!_bIsLongTap)
                    {
                        foreach (var button in menu.GetComponentsInChildren<Button>())
                        {
                            button.interactable = false;
                        }
                        isMenuActive = false;
                    }
                }
            }
            else if (cutinAnimation != null)
            {
                // On a level-up no cut-in is started and any running one is closed. The experience
                // was still added to the gauge above.
                cutinAnimation.Close();
            }
        }

        public override void OnTouchLargeExpItemUseButton()
        {
            // The analytics event is sent before the checks, so presses blocked by the menu lock
            // or an empty stock are counted too.
            CGoogleAnalytics.Instance.Tracking("main_a", "explarge", "button", 0);

            if (isMenuActive == false || !ExpItemManager.Instance.HasPossessionItem(ExpItem.ItemType.Large))
            {
                return;
            }

            int exp = ExpItemManager.Instance.UseItem(ExpItem.ItemType.Large);
            if (StoryRouteManager.Instance.clearCount > 0)
            {
                exp = Mathf.CeilToInt(exp * 2f);
            }
            bool levelup = GameLevelManager.Instance.AddExp(exp);
            bool hasItem = ExpItemManager.Instance.HasPossessionItem(ExpItem.ItemType.Large);

            int level = GameLevelManager.Instance.Level;
            var route = StoryRouteManager.Instance.storyRoute;
            if (route == StoryRouteManager.Route.Route2 && level == 6)
            {
                level = 7;
            }
            // The large item always passes true as the long-tap argument, so it neither locks nor
            // unlocks the menu buttons. It uses the RICH effect with loop count 2 and the movie
            // flag set.
            DispCutin(levelup, hasItem, exp, CutoinAnimation.EFFECT_ACTION.RICH, level, 2, true, true);
        }

        /// <summary>
        /// ステージ表示
        /// </summary>
        private void ShowStage()
        {
            if (stage != null)
            {
                // 既にあるStageを削除
                Destroy(stage);
            }

            int level = GameLevelManager.Instance.Level;
            var route = StoryRouteManager.Instance.storyRoute;
            // Uses the current level, not the level - 1 that EvolutionEvent uses for its level-up
            // model.
            var character = MasterDataManager.Instance.StageMaster.Get(level, route);
            targetSpowner.StageSpown(character);
        }

        /// <summary>
        /// 進化情報を開く
        /// </summary>
        protected override void OpenEvolutionEvent()
        {
            base.OpenEvolutionEvent();
            characterSpowner.AllCharacterHidden();
        }

        /// <summary>
        /// ゲームリスタート
        /// </summary>
        public override void RestartGame()
        {
            Debug.Log("Restart Game ****");

            // All of the resets run inside the FadeOut completion callback.
            OverlayManager.Instance.FadeOut(() =>
            {
                // レベルを初期値に
                GameLevelManager.Instance.Reset();
                // 魔神機ストーリー状態を初期値に
                StoryRouteManager.Instance.Reset();

                OverlayManager.Instance.FadeIn(null);
                // エクスペリエンスゲージを初期化
                expGauge.GetComponent<ExpGauge>().Reset();
                // ボーナスバナーを初期化
                BonusManager.Instance.CloseBonusBanner();
                // ターゲットを初期化
                targetSpowner.Reset();
                // Runs after the level and route managers are reset, so the stage spawned here
                // matches the initial level and route.
                ShowStage();
                // 経験値アイテム
                ExpItemManager.Instance.Reset();
                // 動作を許可
                UIManager.Instance.SetInteractable(UIManager.UIType.Main, true);
                // When every route is cleared, evolution information opens directly. Otherwise the
                // clear information popup is shown first and evolution information opens when that
                // popup closes.
                if (StoryRouteManager.Instance.IsAllClear())
                {
                    OpenEvolutionInfomation();
                }
                else
                {
                    var impression = OverlayManager.Instance.AddItem(clearInfomation.gameObject);
                    impression.GetComponent<PopUpViewManager>().OnClose.AddListener(() =>
                    {
                        OpenEvolutionInfomation();
                    });
                }
                // Characters are spawned right away, without waiting for either popup.
                characterSpowner.SpownCharacter();
            });
        }

        /// <summary>
        /// 進化ルート選択を行うか確認後開始
        /// </summary>
        protected override void StartRouteSelect()
        {
            // Item processing stays suspended and characters stay hidden through two popups: the
            // route view, and then the route select panel it opens on close. Resume is called only
            // once a route is fixed.
            ExpItemManager.Instance.Suspend();
            characterSpowner.AllCharacterHidden();
            var routeView = OverlayManager.Instance.AddItem(storyRouteView.gameObject);
            routeView.GetComponent<PopUpViewManager>().OnClose.AddListener(() =>
            {
                // ルート選択パネルを表示
                var select = OverlayManager.Instance.AddItem(storyRouteSelectPanel.gameObject);
                select.GetComponent<StoryRouteSelectPopUpViewManager>().OnFixRoute.AddListener((route) =>
                {
                    // Characters for the chosen route are spawned before SetRoute records it.
                    // Evolution information opens last.
                    characterSpowner.SpownCharacter(route);
                    StoryRouteManager.Instance.SetRoute(route);
                    ExpItemManager.Instance.Resume();
                    OpenEvolutionInfomation();
                });
            });
        }
    }
}
