/*
 * Checks world objects in the in-game scene. These are character walking states and key and tilt
 * control, enemy and bonus target spawning, collection item data and models, the brazier soul and
 * lamp effects, and animation resumption. Most tests let time pass with Wait or Engine.Tick and
 * then compare positions, layers, scales, states and material values against fixed numbers.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQHandG.Game;

namespace CQHandG.Tests
{
	public class WorldTests : GameTest
	{
		[Fact]
		public void CharactersWalkTheirPathsStopToWorkAndWalkAgainAndFollowKeysAndTilt()
		{
			InGame();
			var gretel = Find("Characters/Gretel").GetComponent<CharaGretel>();
			var start = gretel.transform.position;
			var states = new System.Collections.Generic.List<CharaBase.STATE>();
			// Runs 600 ticks and records a state only when it differs from the last one. The list
			// is therefore the sequence of distinct states, expected to begin walk, work, stand,
			// walk.
			for (int i = 0; i < 30 * 20; i++)
			{
				Engine.Tick();
				if (states.Count == 0 || states.Last() != gretel.m_eState) states.Add(gretel.m_eState);
				// By tick 15 Gretel has moved from her start and plays gretel_walk.
				if (i == 15)
				{
					Assert.NotEqual(start, gretel.transform.position);
					Assert.True(gretel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("gretel_walk"));
				}
			}
			Assert.Equal(new[] { CharaBase.STATE.WALK, CharaBase.STATE.WORK, CharaBase.STATE.STAND, CharaBase.STATE.WALK }, states.Take(4));

			// SpownStage7 adds WizardLaugh, which is expected to stand at the start of its path
			// after two seconds.
			Find("Characters").GetComponent<HandGCharacterSpowner>().SpownStage7();
			var laugh = Find("Characters/WizardLaugh").GetComponent<cs_PathControl>();
			Wait(2);
			Assert.Equal(0f, laugh.PositionPercent);
			Assert.True(laugh.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("wizard_laugh_stand"));
			// Key A moves it forward along the path, and key D held for 2 brings it back to 0.
			Do("key A 1");
			Assert.True(laugh.PositionPercent > 0);
			Do("key D 2");
			Assert.Equal(0f, laugh.PositionPercent);
			// A tilt of 0.1 leaves it in place, while -0.5 moves it forward.
			Do("tilt 0.1");
			Wait(1);
			Assert.Equal(0f, laugh.PositionPercent);
			Do("tilt -0.5");
			Wait(1);
			Assert.True(laugh.PositionPercent > 0);
		}

		[Fact]
		public void TheStageModelStandsAndZombieEnemiesAppearUpToTheStockLimit()
		{
			InGame();
			Assert.Equal("Stage(Clone)", Holder("CharacterHolder").transform.GetChild(0).name);
			// After 40 seconds the enemy count equals the stock limit, and the enemies keep
			// moving. Each one is tagged Target on layer 9 at scale 0.8, shows the Zombie child,
			// belongs to the current stage and has no Animator.
			Wait(40);
			var enemies = Holder("EnemyHolder").GetComponentsInChildren<TargetController>();
			Assert.Equal(ExpItemManager.Instance.smallExpItemStockLimit, enemies.Length);
			var position = enemies[0].transform.position;
			Wait(1);
			Assert.NotEqual(position, enemies[0].transform.position);
			foreach (var enemy in enemies)
			{
				Assert.Equal("Target", enemy.tag);
				Assert.Equal(9, enemy.gameObject.layer);
				Assert.Equal(0.8f, enemy.transform.localScale.x);
				Assert.True(enemy.transform.Find("Zombie").gameObject.activeSelf);
				Assert.False(enemy.transform.Find("Normal").gameObject.activeSelf);
				Assert.True(enemy.CollectionItem.IsCurrentStageItem());
				Assert.Null(enemy.GetComponent<Animator>());
			}
		}

		[Fact]
		public void ABonusSpawnsStillTargetsUpToTheMaximumThenClearsThem()
		{
			// Bonus targets fill up to bonusTargetMax, stay still and use layer 10. They are all
			// gone by 16 seconds.
			InGame().StartBonus(false);
			Wait(5);
			var targets = Holder("BonusCharacterHolder").GetComponentsInChildren<TargetController>();
			Assert.Equal(MasterDataManager.Instance.GameSystem.bonusTargetMax, targets.Length);
			var position = targets[0].transform.position;
			Wait(1);
			Assert.Equal(position, targets[0].transform.position);
			Assert.All(targets, t => Assert.Equal(10, t.gameObject.layer));
			Wait(10);
			Assert.Equal(0, Holder("BonusCharacterHolder").transform.childCount);
		}

		[Fact]
		public void CollectionItemsPageTheirStoriesAndSpawnBookAndLevelUpModels()
		{
			InGame();
			var items = MasterDataManager.Instance.CollectionItems.Cast<CollectionItem>().ToList();
			var first = items[0];
			Assert.Equal("ちいさな楽譜\n森の奥で見つけた。\nまだ音は鳴らない。", first.GetBeforeStory());
			Assert.Equal("ちいさな楽譜\n音がよみがえった。", first.GetAfterStory());
			// The complete capture image is expected under dataPath.
			Assert.Equal(Path.Combine(dataPath, "collection_1_complete.png"), first.GetCapturePath(true));
			Assert.True(first.IsCurrentStageItem());
			Assert.False(items[1].IsCurrentStageItem());
			// While odekakeResourcePath is non-empty, LoadModel(true) returns the Character model.
			// Emptying it makes the call load Book from resourcePath.
			first.resourcePath = "Models/Book";
			Assert.Equal("Character", first.LoadModel(true).name);
			first.odekakeResourcePath = "";
			Assert.Equal("Book", first.LoadModel(true).name);

			var spowner = Find("Stage").GetComponent<ExTargetSpowner>();
			// The book is placed at local (-20, 3, 0) under CollectionField with scale 2 and layer
			// 8, and the spawner keeps it in _bookChara.
			var book = spowner.CollectionBookSpown(items[2], 2);
			Assert.Equal(new Vector3(-20, 3, 0), book.transform.localPosition);
			Assert.Equal("CollectionField", book.transform.parent.name);
			Assert.Equal(2f, book.transform.localScale.x);
			Assert.Equal(8, book.layer);
			Assert.True(book.transform.Find("Zombie").gameObject.activeSelf);
			Assert.Contains(book, Field<System.Collections.Generic.List<GameObject>>(spowner, "_bookChara"));
			var form = spowner.LvupCharacterSpown((StageItem)MasterDataManager.Instance.StageMaster.Get(1, StoryRouteManager.Route.A));
			Assert.Equal(0.3f, form.transform.localScale.x);
		}

		[Fact]
		public void TheBrazierSoulIsScaledToTheExpRatio()
		{
			InGame();
			var soul = Find("Brazier/Soul(Clone)");
			// At zero exp the soul sits at (0, 1, 0) with scale 0.
			Assert.Equal(new Vector3(0, 1, 0), soul.transform.position);
			Assert.Equal(0f, soul.transform.localScale.x);
			GameLevelManager.Instance.AddExp(15);
			// A second controller shares the first one's soulContainer. After one tick, 15 exp
			// gives a scale of 0.5, which is half of the level's exp requirement.
			var brazier = new GameObject("Brazier2").AddComponent<jp.co.Fentatro.CQHandG.Game.BrazierController>();
			brazier.SetField("soulContainer", Field<GameObject>(Find("Brazier").GetComponent<BrazierController>(), "soulContainer"));
			Engine.Tick();
			Assert.Equal(0.5f, brazier.GetComponentInChildren<ParticleScaler>().Scale);
			var first = Find("Brazier").GetComponent<BrazierController>();
			// DisEnabled hides the soul and Enabled shows it again.
			first.DisEnabled();
			Assert.False(soul.activeSelf);
			first.Enabled();
			Assert.True(soul.activeSelf);
		}

		[Fact]
		public void TheLampPulsesBetweenBlackAndYellowUnlessItsIntervalIsZero()
		{
			InGame();
			// Emission is on, and the green channel is near yellow at 0.5 s and near 0 at 1.5 s.
			// Both comparisons round to one decimal place.
			var material = Find("Lamp").GetComponent<MeshRenderer>().materials[0];
			Assert.True(material.IsKeywordEnabled("_EMISSION"));
			Wait(0.5f);
			var bright = material.GetColor("_EmissionColor");
			Wait(1);
			var dark = material.GetColor("_EmissionColor");
			Assert.Equal(Color.yellow.g, bright.g, 1);
			Assert.Equal(0f, dark.g, 1);
			// A freshly added LightBlink is expected to disable itself on its first tick when its
			// interval is zero.
			var still = new GameObject("Lamp2", typeof(MeshRenderer)).AddComponent<LightBlink>();
			Engine.Tick();
			Assert.False(still.enabled);
		}

		[Fact]
		public void AHiddenAndShownObjectResumesItsAnimation()
		{
			InGame();
			// After one second of flight, hiding and showing the crow leaves crow_fly playing with
			// normalizedTime at least 1, so the animation was not restarted.
			Do("tap CrowFly");
			Wait(1);
			Do("tap HideCrow");
			Do("tap ShowCrow");
			var state = Find("Crow").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
			Assert.True(state.IsName("crow_fly"));
			Assert.True(state.normalizedTime >= 1f);
		}
	}
}
