/*
 * Base in-game scene controller. On Start it initializes the store with the subclass's assets, and
 * on each level-up it runs LevelUpEvent and starts the EvolutionEvent coroutine. When
 * onFinishEvolution is raised, FinishEvolution picks the next step. It also forwards exp gauge,
 * bonus and trigger-ad requests to the shared singletons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using Soomla.Store;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.UI;

namespace jp.co.Fentatro.CQCommon.Game
{
	/// <summary>
	/// インゲーム管理の基底：レベルアップから進化、ルート選択、クリア後のリスタートへの流れ
	/// </summary>
	public abstract class BaseInGameSceneManager : SceneManager<BaseInGameSceneManager>
	{
		public enum ScreenState
		{
			Main,
			LevelUp
		}

		protected ScreenState screenState = ScreenState.Main;

		[SerializeField]
		protected TargetSpowner targetSpowner;

		[SerializeField]
		protected GameObject levelupEffect;

		protected GameObject stage;

		[SerializeField]
		protected GameObject expGauge;

		[SerializeField]
		protected AdsPanelManager largeItemZeroMoviePanel;

		[SerializeField]
		protected PopUpViewManager clearInfomation;

		[SerializeField]
		protected PopUpViewManager storyRouteView;

		[SerializeField]
		protected StoryRouteSelectPopUpViewManager storyRouteSelectPanel;

		[SerializeField]
		private PopUpViewManager evolutionInfomation;

		/// <summary>
		/// ボタンから再生する動画広告オブジェクトの名前
		/// </summary>
		[SerializeField]
		private string triggerAdMovieName = "TriggerAdMovie";

		/// <summary>
		/// ルートAでこのレベルに達したらルートを選ぶ
		/// </summary>
		[SerializeField]
		private int routeSelectLevel = 5;

		public UnityEvent onFinishEvolution = new UnityEvent();

		protected override void Start()
		{
			base.Start();
			SoomlaStore.Initialize(GetSoomlaAssets());
			GameLevelManager.Instance.onLevelUp.AddListener(() =>
			{
				LevelUpEvent();
				StartCoroutine(EvolutionEvent());
			});
			onFinishEvolution.AddListener(FinishEvolution);
		}

		private void FinishEvolution()
		{
			int level = GameLevelManager.Instance.Level;
			// The checks run in this order. Reaching the last level clears the route and restarts,
			// even if that level equals routeSelectLevel. At routeSelectLevel on route A, the
			// route choice opens. Any other level resumes item recovery and opens the evolution
			// panel. With the level manager's default table, level 6 restarts and level 5 on route
			// A selects a route.
			if (level == GameLevelManager.Instance.LastLevel)
			{
				StoryRouteManager.Instance.Clear();
				RestartGame();
			}
			else if (level == routeSelectLevel && StoryRouteManager.Instance.storyRoute == StoryRouteManager.Route.A)
			{
				StartRouteSelect();
			}
			else
			{
				ExpItemManager.Instance.Resume();
				OpenEvolutionInfomation();
			}
		}

		protected abstract IStoreAssets GetSoomlaAssets();

		protected abstract void LevelUpEvent();

		protected abstract IEnumerator EvolutionEvent();

		protected abstract void StartRouteSelect();

		public abstract void OnTouchSmallExpItemUseButton(bool isLongTap);

		public abstract void OnTouchLargeExpItemUseButton();

		public abstract void OnReleaseExpButton();

		public abstract void RestartGame();

		/// <summary>
		/// Override this to change how the evolution panel is shown; OpenEvolutionInfomation always
		/// goes through it.
		/// </summary>
		protected virtual void OpenEvolutionEvent()
		{
			evolutionInfomation.Open();
		}

		public void OpenEvolutionInfomation()
		{
			OpenEvolutionEvent();
		}

		public void AddExpGaugeTargetExp(int exp)
		{
			// Needs an ExpGauge component on expGauge; the gauge animates toward the added exp.
			expGauge.GetComponent<ExpGauge>().AddTargetExp(exp);
		}

		/// <summary>
		/// ボーナス開始（useItem ならストアの通貨を一つ使う）
		/// </summary>
		public void StartBonus(bool useItem)
		{
			// Takes one unit of the first currency in the store info before the bonus starts; with
			// useItem false, the bonus starts without spending anything.
			if (useItem)
			{
				StoreInventory.TakeItem(StoreInfo.Currencies[0].ItemId, 1);
			}
			BonusManager.Instance.StartBonus();
		}

		public void OnTouchTriggerAdButton()
		{
			// Plays the configured movie object with the billing-item movie type.
			AdsManager.Instance.Play(triggerAdMovieName, MovieType.UnityAds4BillingItem);
		}
	}
}
