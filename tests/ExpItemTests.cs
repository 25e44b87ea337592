/*
 * Checks how the experience-item buttons, the cutin panel, item sounds and the interstitial and
 * movie ads work together in the in-game scene. Each test starts with the fresh player that
 * GameTest builds and reaches InGame through Title. It then taps or holds buttons by name and
 * moves simulated time on with Wait. Finally it reads the outcome from the scene, private fields
 * and the console log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.UI;

namespace CQHandG.Tests
{
	public class ExpItemTests : GameTest
	{
		static GameObject Cutin(BaseInGameSceneManager scene) { return Field<PopUpViewManager>(scene, "cutinPanel").gameObject; }

		[Fact]
		public void SmallItemTapPlaysALockedCutinAndTheLastOneWithoutLevelUpShowsTheInterstitial()
		{
			var cutin = Cutin(InGame());
			ExpItemManager.Instance.smallExpItemStockLimit = 2;
			ExpItemManager.Instance.Reset();
			Do("tap SmallExpButton");
			Assert.True(cutin.activeSelf);
			Assert.False(Button("LargeExpButton").interactable);
			// A tap while the first cutin still plays is dropped, so se_item is logged only once.
			Do("tap SmallExpButton");
			Assert.Equal(1, Count(Log, "SFX se_item"));
			Wait(1);
			Assert.False(cutin.activeSelf);
			Assert.True(Button("LargeExpButton").interactable);
			// One small item gives 10 of the 30 exp that level one needs, so the gauge fills to
			// 1/3.
			Assert.Equal(10f / 30f, Field<Image>(Find("UIRoot/ExpGauge").GetComponent<ExpGauge>(), "fill").fillAmount, 3);
			Assert.DoesNotContain("interstitial ItemCountZeroInst shown", Log);

			Do("tap SmallExpButton");
			Assert.Contains("interstitial ItemCountZeroInst shown", Log);
			Wait(1);
			Do("tap SmallExpButton");
			Assert.Equal(2, Count(Log, "SFX se_item"));
			// Two small items have been used, at 10 exp each.
			Assert.Equal(20, GameLevelManager.Instance.CurrentExp);
		}

		[Fact]
		public void HoldingLoopsTheCutinWithTheMenuOpenAndDropsTapsUntilRelease()
		{
			var cutin = Cutin(InGame());
			Do("hold SmallExpButton");
			Wait(3);
			Assert.True(cutin.activeSelf);
			Assert.True(Button("LargeExpButton").interactable);
			Do("tap SmallExpButton");
			Assert.Equal(1, Count(Log, "SFX se_item"));
			Do("release SmallExpButton");
			Wait(0.1f);
			Assert.False(cutin.activeSelf);
			Do("tap SmallExpButton");
			Assert.Equal(2, Count(Log, "SFX se_item"));
		}

		[Fact]
		public void TheLastLargeItemOffersTheMovieWhosePlayStartsABonus()
		{
			var scene = InGame();
			var cutin = Cutin(scene);
			Do("tap LargeExpButton");
			Assert.Equal("cutin_rich_0", cutin.GetComponent<CutoinAnimation>().image.sprite.name);
			Assert.True(Button("SmallExpButton").interactable);
			Wait(2);
			Assert.True(cutin.activeSelf);
			// The movie offer appears only after the cutin ends, somewhere between 2 and 5 seconds
			// in.
			Assert.Null(Button("PlayMovie"));
			Wait(3);
			Assert.False(cutin.activeSelf);
			Do("tap PlayMovie");
			Assert.Contains("Ads: movie LargeExpItemZero played", Log);
			Wait(1);
			Assert.NotEqual(0, Holder("BonusCharacterHolder").transform.childCount);
		}
	}
}
