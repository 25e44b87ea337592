/*
 * Covers three parts of the in-game UI: the snapping scroll view, the frame-by-frame cut-in
 * animation and the sub-menu toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using jp.co.Fentatro.CQCommon.UI;

namespace CQHandG.Tests
{
	public class UITests : GameTest
	{
		[Fact]
		public void DraggingTheScrollViewTurnsOnePageAndSnaps()
		{
			InGame();
			var view = Find("UIRoot/ScrollView").GetComponent<SnapScrollRect>();
			int fixes = 0;
			view.OnFixPosition.AddListener(() => fixes++);
			// A 350-unit drag to the left turns one page. With three pages, index 1 maps to
			// normalized x 0.5 (1 of 2 steps), raises one fix event and shows "2/3".
			Do("drag ScrollView -350 0");
			Wait(2);
			Assert.Equal(1, view.hIndex);
			Assert.Equal(0.5f, view.normalizedPosition.x);
			Assert.Equal(1, fixes);
			Assert.Equal("2/3", Find("UIRoot/Page").GetComponent<Text>().text);
			// A further drag of 200 reaches the last page. The 100-unit drag back afterwards
			// leaves x at 1, so it snaps back to the same page.
			Do("drag ScrollView -200 0");
			Wait(2);
			Assert.Equal(2, view.hIndex);
			Do("drag ScrollView 100 0");
			Wait(2);
			Assert.Equal(1f, view.normalizedPosition.x);
			// This Scroll call returns false and leaves hIndex at 2.
			Assert.False(view.Scroll(5, -1));
			Assert.Equal(2, view.hIndex);
		}

		[Fact]
		public void TheCutinShowsItsFramesByIntervalLoopsThenFinishesOnce()
		{
			var scene = InGame();
			var cutin = Field<PopUpViewManager>(scene, "cutinPanel").GetComponent<CutoinAnimation>();
			cutin.gameObject.SetActive(true);
			int finishes = 0;
			// The callback checks that IsAnimation is still true when OnFinish fires.
			cutin.OnFinish = () =>
			{
				finishes++;
				Assert.True(cutin.IsAnimation());
			};
			cutin.SetEffectLevel(CutoinAnimation.EFFECT_ACTION.SIMPLE, 1);
			cutin.SetLoop(true, 1);
			cutin.Reset();
			// Frame 0 is shown at 0.1 s and frame 1 at 0.5 s. The loop is still running at 2.0 s
			// and has finished once by 3.0 s with the image disabled. No second finish follows at
			// 4.0 s.
			Wait(0.1f);
			Assert.Equal("cutin_simple_0", cutin.image.sprite.name);
			Assert.True(cutin.image.enabled);
			Wait(0.4f);
			Assert.Equal("cutin_simple_1", cutin.image.sprite.name);
			Wait(1.5f);
			Assert.True(cutin.IsAnimation());
			Wait(1);
			Assert.Equal(1, finishes);
			Assert.False(cutin.IsAnimation());
			Assert.False(cutin.image.enabled);
			Wait(1);
			Assert.Equal(1, finishes);

			// Rich level 7 loads the lv7 frames, while level 3 uses the plain rich frames.
			cutin.SetEffectLevel(CutoinAnimation.EFFECT_ACTION.RICH, 7);
			Assert.Equal("cutin_rich_lv7_0", cutin.sprites[0].name);
			cutin.SetEffectLevel(CutoinAnimation.EFFECT_ACTION.RICH, 3);
			Assert.Equal("cutin_rich_0", cutin.sprites[0].name);
		}

		[Fact]
		public void TheSubMenuTouchTogglesTheSubMenuAgainstTheAdMenu()
		{
			InGame();
			// Each tap flips which of SubMenu and AdMenu is present.
			Do("tap SubMenuButton");
			Assert.NotNull(Find("UIRoot/SubMenu"));
			Assert.Null(Find("UIRoot/AdMenu"));
			Do("tap SubMenuButton");
			Assert.Null(Find("UIRoot/SubMenu"));
			Assert.NotNull(Find("UIRoot/AdMenu"));
		}
	}
}
