/*
 * Checks single game rules one at a time: the suspendable GameTimer and the countdown texts of the
 * bonus banner and the ad movie button. It also covers collection completion, stage lookup by
 * route, the level and exp limits, small-item recovery, the route 2 last-level cutin and the
 * PlayData fallback. Most tests load scenes first, while the others build a manager on a bare
 * GameObject or use plain objects.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.UI;
using jp.co.Fentatro.CQHandG.Game;

namespace CQHandG.Tests
{
	public class RuleTests : GameTest
	{
		[Fact]
		public void GameTimerLeavesOutTheTimeSpentSuspended()
		{
			// The 300 ms spent suspended must add nothing. After Resume and 50 ms more, the gain
			// lies between 0.05 and 0.29 s, and ResetTimer brings the total back near zero.
			var timer = new GameTimer();
			Thread.Sleep(50);
			timer.Suspend();
			var suspendedAt = timer.GetTotalSeconds();
			Assert.True(suspendedAt >= 0.05);
			Thread.Sleep(300);
			Assert.Equal(suspendedAt, timer.GetTotalSeconds());
			timer.Resume();
			Thread.Sleep(50);
			Assert.InRange(timer.GetTotalSeconds() - suspendedAt, 0.05, 0.29);
			timer.ResetTimer();
			Assert.InRange(timer.GetTotalSeconds(), 0, 0.2);
		}

		[Fact]
		public void TheBannerCountRoundsUpToTwoDigitsAndStopsAtZero()
		{
			InGame();
			var sharer = OverlayManager.Instance.AddItem(Field<GameObject>(BonusManager.Instance, "bonusBanner")).GetComponent<SharerManager>();
			var text = Field<Text>(sharer, "text");
			// Backdating the timer by 9.2 s leaves 0.8 s of the banner's 10-second count, which
			// the text rounds up to 01. At 12 s the remainder is below zero and the text holds at
			// 00.
			Field<GameTimer>(sharer, "timer").time = DateTime.Now.AddSeconds(-9.2);
			Engine.Tick();
			Assert.Equal("ボーナスまで 01 秒", text.text);
			Field<GameTimer>(sharer, "timer").time = DateTime.Now.AddSeconds(-12);
			Engine.Tick();
			Assert.Equal("ボーナスまで 00 秒", text.text);
		}

		[Fact]
		public void TheAdMovieCountdownShowsMinutesAndSeconds()
		{
			InGame();
			var ads = FindObjectOfTypeAds();
			// With the 10-minute interval, 475.5 s elapsed leaves 124.5 s, which is rounded up to
			// 125 s and shown as 02:05.
			Field<GameTimer>(ads, "adMoviePlayTimer").time = DateTime.Now.AddSeconds(-475.5);
			Engine.Tick();
			Assert.Equal("あと 02:05", Find("UIRoot/AdMenu/TriggerAdTime/Time").GetComponent<Text>().text);
		}

		static ExAdsManager FindObjectOfTypeAds() { return UnityEngine.Object.FindObjectOfType<ExAdsManager>(); }

		[Fact]
		public void CollectionItemsCompleteByClearedRouteOrForRouteAByAClearOrAPassedLevel()
		{
			InGame();
			var items = MasterDataManager.Instance.CollectionItems;
			var levelOne = items[0];
			var levelFive = items[4];
			var route1 = items[5];
			Assert.False(levelOne.IsCompleteItem());
			GameLevelManager.Instance.AddExp(30);
			Assert.True(levelOne.IsCompleteItem());
			Assert.False(levelFive.IsCompleteItem());
			Assert.False(route1.IsCompleteItem());
			// Clearing route 1 completes both its own item and the level-five item, while items[6]
			// stays incomplete.
			StoryRouteManager.Instance.SetRoute(StoryRouteManager.Route.Route1);
			StoryRouteManager.Instance.Clear();
			Assert.True(route1.IsCompleteItem());
			Assert.True(levelFive.IsCompleteItem());
			Assert.False(items[6].IsCompleteItem());

			var paged = (CollectionItem)levelOne;
			// Pages are split at "####", and an empty story gives no pages.
			paged.beforeStory = "a####b";
			Assert.Equal(new[] { "a", "b" }, paged.GetPagedBeforeStory());
			paged.beforeStory = "";
			Assert.Empty(paged.GetPagedBeforeStory());
		}

		[Fact]
		public void StagesBelowTheBranchComeFromRouteA()
		{
			Load("Title");
			var stages = MasterDataManager.Instance.StageMaster;
			// Level 3 on route 1 gives stage 3, level 6 on route 2 gives stage 7, and the
			// collection number of level 6 on route 1 is 6.
			Assert.Equal(3, stages.Get(3, StoryRouteManager.Route.Route1).id);
			Assert.Equal(7, stages.Get(6, StoryRouteManager.Route.Route2).id);
			Assert.Equal(6, CollectionBookCharacter.GetNo(6, StoryRouteManager.Route.Route1));
		}

		[Fact]
		public void ExpRaisesOneLevelAtMostAndNothingPastTheLast()
		{
			var levels = new GameObject("Levels").AddComponent<GameLevelManager>();
			int raised = 0;
			levels.onLevelUp.AddListener(() => raised++);
			// 1000 exp, far more than needed, raises only to level 2 and keeps nothing over. At
			// level 6, the last, AddExp returns false, so five raises fire in all and MaxExp is 0.
			Assert.True(levels.AddExp(1000));
			Assert.Equal(2, levels.Level);
			Assert.Equal(0, levels.CurrentExp);
			while (levels.Level < levels.LastLevel) levels.AddExp(1000);
			Assert.Equal(6, levels.Level);
			Assert.False(levels.AddExp(1000));
			Assert.Equal(5, raised);
			Assert.Equal(0, levels.MaxExp);
		}

		[Fact]
		public void SmallItemsRecoverToTheLimitExceptWhileSuspended()
		{
			var items = new GameObject("Items").AddComponent<ExpItemManager>();
			for (int i = 0; i < items.smallExpItemStockLimit; i++) Assert.Equal(10, items.UseItem(ExpItem.ItemType.Small));
			Assert.False(items.HasPossessionItem(ExpItem.ItemType.Small));
			// 30 * 31 ticks, 31 s at the 1/30 s deltaTime, bring back at least one small item. 61
			// s while suspended bring back none. 217 s after Resume refill only up to the limit,
			// since using limit items then empties the stock.
			Engine.Tick(30 * 31);
			Assert.True(items.HasPossessionItem(ExpItem.ItemType.Small));
			items.UseItem(ExpItem.ItemType.Small);
			items.Suspend();
			Engine.Tick(30 * 61);
			Assert.False(items.HasPossessionItem(ExpItem.ItemType.Small));
			items.Resume();
			Engine.Tick(30 * 31 * 7);
			for (int i = 0; i < items.smallExpItemStockLimit; i++) items.UseItem(ExpItem.ItemType.Small);
			Assert.False(items.HasPossessionItem(ExpItem.ItemType.Small));
		}

		[Fact]
		public void OnRouteTwoTheLastLevelShowsTheLevelSevenCutin()
		{
			var scene = InGame();
			ChooseRoute("Route2");
			GameLevelManager.Instance.AddExp(GameLevelManager.Instance.MaxExp);
			// After the last level's exp on route 2, a small-item tap shows the lv7 cutin.
			// Wait(12) lets the evolution finish before Dispose checks for engine exceptions.
			scene.OnTouchSmallExpItemUseButton(false);
			Assert.Equal("cutin_simple_lv7_0", Field<PopUpViewManager>(scene, "cutinPanel").GetComponent<CutoinAnimation>().sprites[0].name);
			Wait(12);
		}

		[Fact]
		public void PlayDataGivesTheDefaultUntilAValueIsSaved()
		{
			var data = new PlayData();
			var fallback = new GameTimer();
			// Load hands back the very fallback object until a value is saved, and the saved time
			// survives a JSON round trip.
			Assert.Same(fallback, data.Load("scene", "timer", fallback));
			var saved = new GameTimer { time = new DateTime(2026, 1, 2, 3, 4, 5) };
			data.Save("scene", "timer", saved);
			var copy = JsonUtility.FromJson<PlayData>(JsonUtility.ToJson(data));
			Assert.Equal(saved.time, copy.Load("scene", "timer", fallback).time);
		}
	}
}
