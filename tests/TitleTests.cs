/*
 * Checks the title scene: its art follows the screen shape, its music logs intro and loop clips,
 * and screen taps start the game only while TapToStart is active. The opening message scrolls only
 * on the first boot.
 */
using UnityEngine;
using Xunit;
using UnityEngine.UI;

namespace CQHandG.Tests
{
	public class TitleTests : GameTest
	{
		[Fact]
		public void TitleShowsArtAndMusicAndTapToStartOnceInitialized()
		{
			Load("Title");
			Assert.Equal("Title16_9", Find("UIRoot/Title").GetComponent<Image>().sprite.name);
			Assert.Contains("music Title [bgm_title_intro, bgm_title_loop]", Log);
			var tap = Find("UIRoot/TapToStart");
			Assert.NotNull(tap);
			Assert.Null(Find("UIRoot/InitializeProgress"));

			// With the prompt deactivated, a screen tap is expected to log no start sound.
			tap.SetActive(false);
			Do("tap Screen");
			Assert.DoesNotContain("SFX se_start", Log);

			Launch();
			// A 768 by 1024 screen (3:4) picks the Title sprite instead of Title16_9.
			Screen.width = 768;
			Screen.height = 1024;
			Load("Title");
			Assert.Equal("Title", Find("UIRoot/Title").GetComponent<Image>().sprite.name);
		}

		[Fact]
		public void FirstBootScrollsTheOpeningThenLaterBootsFadeStraightIn()
		{
			Load("Title");
			Do("tap Screen");
			Do("tap Screen");
			// The second tap logs no second start sound.
			Assert.Equal(1, Count(Log, "SFX se_start"));
			var opening = Find("Singletons/Overlay/OpeningMessage(Clone)");
			Assert.StartsWith("むかしむかし", opening.GetComponentInChildren<Text>().text);
			Wait(2);
			// The opening message keeps the Title scene at 2 seconds and reaches InGame by 8.
			Assert.Equal("Title", Engine.ActiveScene);
			Wait(6);
			Assert.Equal("InGame", Engine.ActiveScene);

			Launch();
			Load("Title");
			Do("tap Screen");
			Do("tap Screen");
			// Log keeps its entries across Launch, so a count of 2 means one start sound on this
			// boot.
			Assert.Equal(2, Count(Log, "SFX se_start"));
			Assert.Null(Find("Singletons/Overlay/OpeningMessage(Clone)"));
			// Later boots skip the opening and reach InGame within 3 seconds, with the fade image
			// already off.
			Wait(3);
			Assert.Equal("InGame", Engine.ActiveScene);
			Assert.False(Field<Image>(jp.co.Fentatro.CQCommon.Common.OverlayManager.Instance, "fadeImage").gameObject.activeSelf);
		}
	}
}
