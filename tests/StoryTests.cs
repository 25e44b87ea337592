/*
 * Tests the story flow through the game's singletons. Experience taps raise the level and trigger
 * an evolution sequence that swaps the camera, the stage model and the sound volumes. The route
 * chosen at level five decides which characters and enemies appear. Clearing the last level resets
 * the level and the route and counts the clear. Each test starts with InGame and reads the results
 * back through manager Instance properties and named scene objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQHandG.Game;

namespace CQHandG.Tests
{
	public class StoryTests : GameTest
	{
		[Fact]
		public void LevelUpPlaysTheEvolutionThenShowsTheNewStageAndTheInformation()
		{
			InGame();
			// Six seconds in, exactly one enemy is expected to have appeared.
			Wait(6);
			Assert.Equal(1, Holder("EnemyHolder").transform.childCount);
			var stageBefore = Holder("CharacterHolder").transform.GetChild(0).gameObject;
			// Three small-exp taps, one second apart, are expected to reach level 2. The button
			// then stops being interactable and the enemy holder is emptied for the evolution.
			Do("tap SmallExpButton");
			Wait(1);
			Do("tap SmallExpButton");
			Wait(1);
			Do("tap SmallExpButton");
			Assert.Equal(2, GameLevelManager.Instance.Level);
			Assert.False(Button("SmallExpButton").interactable);
			Assert.Equal(0, Holder("EnemyHolder").transform.childCount);
			// 2.5 seconds later the level-up camera shows the new stage form at z 100 with two
			// materials, while SFX is raised to 3 and music is lowered to 0.2.
			Wait(2.5f);
			Assert.Equal("LevelUpCamera", CameraChanger.Instance.getCurrentCamera().name);
			var form = Find("Stage/Stage(Clone)");
			Assert.Equal(new Vector3(0, 0, 100), form.transform.position);
			Assert.Equal(2, form.GetComponent<Renderer>().materials.Length);
			Assert.Equal(3f, SoundManager.GetVolumeSFX());
			Assert.Equal(0.2f, SoundManager.GetVolumeMusic());

			// Nine more seconds (11.5 in all) restore the base camera, the button and both volumes
			// to 1. They also remove the stage clone and replace the old character.
			Wait(9);
			Assert.Equal("BaseCamera", CameraChanger.Instance.getCurrentCamera().name);
			Assert.True(Button("SmallExpButton").interactable);
			Assert.Equal(1f, SoundManager.GetVolumeSFX());
			Assert.Equal(1f, SoundManager.GetVolumeMusic());
			Assert.Null(Find("Stage/Stage(Clone)"));
			// Unity's overloaded == reports a destroyed object as null, so Assert.Null, which
			// checks the plain C# reference, would not see the destruction.
			Assert.True(stageBefore == null);
			Assert.Equal(1, Holder("CharacterHolder").transform.childCount);
			Assert.NotNull(Find("UIRoot/EvolutionInfo"));
			Do("tap CloseEvolutionInfo");
			Assert.NotNull(Find("Characters/Gretel"));
		}

		[Fact]
		public void TheRouteChosenAtLevelFiveDecidesTheCharacters()
		{
			InGame();
			ChooseRoute("Route1");
			Assert.Equal(StoryRouteManager.Route.Route1, StoryRouteManager.Instance.storyRoute);
			Assert.False(Field<bool>(ExpItemManager.Instance, "suspended"));
			Assert.NotNull(Find("Characters/Gretel"));
			Assert.NotNull(Find("Characters/Hansel"));
			Assert.NotNull(Find("Characters/Wizard"));
			// Route1 shows Gretel, Hansel and Wizard without WizardLaugh; Route2 below shows only
			// WizardLaugh.
			Assert.Null(Find("Characters/WizardLaugh"));
			AssertEnemyOf(StoryRouteManager.Route.Route1);

			Launch();
			InGame();
			ChooseRoute("Route2");
			Assert.Equal(new[] { "WizardLaugh" }, Find("Characters").GetComponentsInChildren<CharaBase>().Select(c => c.name));
			AssertEnemyOf(StoryRouteManager.Route.Route2);
		}

		/// <summary>
		/// Waits six seconds for spawning, then passes if at least one enemy's collection item
		/// belongs to the given route.
		/// </summary>
		static void AssertEnemyOf(StoryRouteManager.Route route)
		{
			Wait(6);
			Assert.Contains(Holder("EnemyHolder").GetComponentsInChildren<TargetController>(), e => e.CollectionItem.Route == route);
		}

		[Fact]
		public void ClearingTheLastLevelRestartsTheStoryAndTheSecondRouteOpensTheInformationAtOnce()
		{
			InGame();
			ChooseRoute("Route1");
			// Clearing the last level returns to level 1 and route A with clearCount 1. On this
			// first clear the clear info comes before the evolution info, so both are closed in
			// that order.
			LevelUp();
			Assert.Equal(1, GameLevelManager.Instance.Level);
			Assert.Equal(StoryRouteManager.Route.A, StoryRouteManager.Instance.storyRoute);
			Assert.Equal(1, StoryRouteManager.Instance.clearCount);
			Assert.Equal(1, Holder("CharacterHolder").transform.childCount);
			Assert.Null(Find("UIRoot/EvolutionInfo"));
			Do("tap CloseClearInfo");
			Do("tap CloseEvolutionInfo");
			Assert.True(MasterDataManager.Instance.CollectionItems[0].IsCompleteItem());
			Do("tap SmallExpButton");
			// One tap after the restart adds 20 exp.
			Assert.Equal(20, GameLevelManager.Instance.CurrentExp);
			Wait(1);

			// A second cleared route counts as all clear, skips the ClearInfo overlay and opens
			// the evolution info at once.
			ChooseRoute("Route2");
			LevelUp();
			Assert.True(StoryRouteManager.Instance.IsAllClear());
			Assert.Null(Find("Singletons/Overlay/ClearInfo(Clone)"));
			Assert.NotNull(Find("UIRoot/EvolutionInfo"));
		}
	}
}
