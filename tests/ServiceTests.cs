/*
 * Checks the features that go beyond the game loop: the share banner and share panel, the store
 * panel and its ticket balance, and the ad movie button with its saved interval. It also checks
 * that ads start or stay off according to the publish-check answers, and it tests the ads and
 * sounds master data. Where a result depends on a publish-check answer, the test polls with
 * WaitFor. Launch restarts on the same data folder so the test can see what carries over.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Soomla.Store;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.UI;
using jp.co.Fentatro.CQHandG.Game;
using Object = UnityEngine.Object;

namespace CQHandG.Tests
{
	public class ServiceTests : GameTest
	{
		static string TextOf(string path) { return Find(path).GetComponent<Text>().text; }

		[Fact]
		public void TheShareBannerCountsDownPausesForThePanelAndASharePaysABonus()
		{
			InGame();
			Wait(61);
			Assert.True(BonusManager.Instance.IsBonusBannerDisplay);
			Assert.Equal("ボーナスまで 10 秒", TextOf("Singletons/Overlay/BonusBanner(Clone)/Count"));
			var sharer = Find("Singletons/Overlay/BonusBanner(Clone)").GetComponent<SharerManager>();
			var timer = Field<GameTimer>(sharer, "timer");
			// Tapping the banner opens the share panel and suspends the count. Closing it removes
			// the panel after 0.5 s and resumes the count.
			Do("tap BonusBanner");
			Assert.True(timer.IsSuspend());
			Assert.Equal("シェアでボーナスタイム！", TextOf("Singletons/Overlay/SharePanel(Clone)/Comment"));
			Do("tap CloseShare");
			Wait(0.5f);
			Assert.Null(Find("Singletons/Overlay/SharePanel(Clone)"));
			Assert.False(timer.IsSuspend());

			Do("tap BonusBanner");
			// The item is read before sharing because the shared image is named after its Id.
			// Sharing removes the banner and the panel at once and spawns a bonus character within
			// a second.
			var item = CollectItemManager.Instance.GetSpownableEnemy();
			Do("tap Twitter");
			Assert.Contains("Share: TWITTER \"楽譜を集めています\"  " + Path.Combine(dataPath, "sns_" + item.Id + ".png"), Log);
			Assert.False(BonusManager.Instance.IsBonusBannerDisplay);
			Assert.Null(Find("Singletons/Overlay/SharePanel(Clone)"));
			Wait(1);
			Assert.NotEqual(0, Holder("BonusCharacterHolder").transform.childCount);

			var banner = Field<GameObject>(BonusManager.Instance, "bonusBanner");
			// A second share from a fresh banner logs the share and leaves a collection image
			// marked notcomplete in the data folder.
			OverlayManager.Instance.AddItem(banner).GetComponent<SharerManager>().OnClickBanner();
			Find("Singletons/Overlay/SharePanel(Clone)/Social").GetComponent<SocialSharerManager>().SendLineShareBanner();
			Assert.Contains("Share: LINE", Log);
			Assert.True(File.Exists(Path.Combine(dataPath, "collection_" + item.Id + "_notcomplete.png")));

			// With LimitTime 0, the new banner removes itself within a second.
			OverlayManager.Instance.AddItem(banner).GetComponent<SharerManager>().LimitTime = 0;
			Wait(1);
			Assert.Null(Find("Singletons/Overlay/BonusBanner(Clone)"));
		}

		[Fact]
		public void TheStorePanelFollowsTheBalanceAndSpendsATicketOnABonus()
		{
			InGame();
			Do("tap StoreButton");
			Assert.Equal("所持数：0", TextOf("Singletons/Overlay/StorePanel(Clone)/MyCoin"));
			Assert.Equal("使う", TextOf("Singletons/Overlay/StorePanel(Clone)/UseItem/Label"));
			// With no ticket, UseItem leaves the panel open. Giving a ticket then updates the
			// balance text without reopening the panel.
			Do("tap UseItem");
			Assert.NotNull(Find("Singletons/Overlay/StorePanel(Clone)"));
			StoreInventory.GiveItem("bonus_ticket", 1);
			Assert.Equal("所持数：1", TextOf("Singletons/Overlay/StorePanel(Clone)/MyCoin"));
			// Using the ticket spends it, closes the panel and starts a bonus.
			Do("tap UseItem");
			Assert.Null(Find("Singletons/Overlay/StorePanel(Clone)"));
			Assert.Equal(0, StoreInventory.GetItemBalance("bonus_ticket"));
			Assert.True(Field<bool>(BonusManager.Instance, "isBonus"));

			Do("tap StoreButton");
			Do("tap CloseStore");
			// After closing, the panel stays for up to 0.5 s before it is gone.
			Assert.NotNull(Find("Singletons/Overlay/StorePanel(Clone)"));
			Wait(0.5f);
			Assert.Null(Find("Singletons/Overlay/StorePanel(Clone)"));
		}

		[Fact]
		public void TheAdMovieButtonWaitsOutItsIntervalWhichTheSavedTimerCarriesOver()
		{
			InGame();
			// The button appears only once the publish-check answer arrives, which is why the test
			// polls.
			WaitFor(() => Button("TriggerAd") != null);
			Assert.True(Button("TriggerAd").interactable);
			Assert.Equal("動画でボーナス", TextOf("UIRoot/AdMenu/TriggerAdTime/Time"));
			Do("tap TriggerAd");
			Assert.Contains("Ads: movie TriggerAdMovie played", Log);
			Assert.NotNull(Find("Singletons/Overlay/BonusItemInfo(Clone)"));
			Assert.False(Button("TriggerAd").interactable);
			// The pattern allows the 10-minute interval to have lost a few seconds.
			Assert.Matches("あと (10:00|09:5.)", TextOf("UIRoot/AdMenu/TriggerAdTime/Time"));

			// A relaunch on the same saved data keeps the button locked, with the same countdown.
			Launch();
			InGame();
			WaitFor(() => Button("TriggerAd") != null);
			Assert.False(Button("TriggerAd").interactable);
			Assert.Matches("あと (10:00|09:5.)", TextOf("UIRoot/AdMenu/TriggerAdTime/Time"));
		}

		[Fact]
		public void AdsStartOnlyOnTheirChecksYesAndTheBannerSkipsTheFirstBoot()
		{
			// Ads on, movie off: the interstitial gets its unit id, but the movie button never
			// appears. The sleep and short wait give the answer time to arrive before its absence
			// is checked, and no banner shows on this first boot.
			SetAnswers("1", "0");
			InGame();
			var inst = Find("Ads/ItemCountZeroInst").GetComponent<AndCController>();
			WaitFor(() => inst.unitId != null);
			Assert.Equal("and-inst-0001", inst.unitId);
			Assert.Equal("and-movie-trigger", Find("Ads/TriggerAdMovie").GetComponent<Astro.Ads.UnityAdsPlayer>().unitId);
			Thread.Sleep(300);
			Wait(0.1f);
			Assert.Null(Button("TriggerAd"));
			Assert.DoesNotContain("banner Banner shown", Log);

			// Ads off, movie on: the button appears, yet the interstitial keeps no unit id.
			SetAnswers("0", "1");
			Launch();
			InGame();
			WaitFor(() => Button("TriggerAd") != null);
			Assert.Null(Find("Ads/ItemCountZeroInst").GetComponent<AndCController>().unitId);

			// A later boot with both on shows the banner.
			SetAnswers("1", "1");
			Launch();
			InGame();
			WaitFor(() => Log.Contains("banner Banner shown"));
		}

		[Fact]
		public void TheAdsMasterDropsALeadingAtAndKeepsNullIds()
		{
			var entity = Resources.Load<Entity_Ads>("MasterData/Ads");
			entity.sheets[0].list.Add(new Entity_Ads.Param { controllerId = "NoIds" });
			var master = new jp.co.Fentatro.CQHandG.MasterData.AdsMaster();
			master.Init();
			Assert.Equal("and-inst-0001", master.GetId("ItemCountZeroInst"));
			Assert.Equal("and-banner-0001", master.GetId("Banner"));
			// The added row, which has only a controllerId, gives null.
			Assert.Null(master.GetId("NoIds"));
		}

		[Fact]
		public void TheSoundsMasterLoadsASharedClipOnceAndJoinsAGroupsMusic()
		{
			Load("Title");
			// se_evolution loads once even though sound ids 106 and 107 both play it. The Title
			// group joins intro and loop music in that order.
			Assert.Equal(1, Count(Log, "load se_evolution "));
			AudioManager.PlaySFX(106);
			AudioManager.PlaySFX(107);
			Assert.Equal(2, Count(Log, "SFX se_evolution"));
			Assert.Equal(new[] { "bgm_title_intro", "bgm_title_loop" }, SoundManager.GetSoundConnectionForThisLevel("Title").soundsToPlay.Select(c => c.name));
		}
	}
}
