// The two scenes, "Title" and "InGame", built in code as their scene files would build them:
// the game's objects, their serialized fields, the button wiring and the popup prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Astro.Ads;
using jp.co.Fentatro.CQCommon.Analytics;
using jp.co.Fentatro.CQCommon.Common;
using jp.co.Fentatro.CQCommon.Game;
using jp.co.Fentatro.CQCommon.Social;
using jp.co.Fentatro.CQCommon.UI;
using jp.co.Fentatro.CQHandG.Common;
using jp.co.Fentatro.CQHandG.Game;
using AudioSettings = jp.co.Fentatro.CQHandG.Game.AudioSettings;

namespace CQHandG.Example
{
	/// <summary>
	/// Builds the Title and InGame object graphs in code, one builder method per scene. Holds
	/// starts empty and is filled only while InGame builds, so the host's hold and release commands
	/// find nothing before that scene has been built; a rebuild overwrites its entry by key.
	/// </summary>
	public static class Scenes
	{
		/// <summary>Buttons that act on press and on release (the exp buttons' long tap).</summary>
		public static readonly Dictionary<string, KeyValuePair<Action, Action>> Holds = new Dictionary<string, KeyValuePair<Action, Action>>();

		public static void Register()
		{
			// The registered names are the ones scene loads use: Host.Main loads "Title", and
			// Title sets "InGame" as TitleSceneManager's nextScene, so renaming one side alone
			// breaks the switch.
			Engine.RegisterScene("Title", Title);
			Engine.RegisterScene("InGame", InGame);
		}

		/// <summary>
		/// Parents with worldPositionStays false, so a child keeps its local position, rotation and
		/// scale as set, not its world ones; with no parent the object stays at the root.
		/// </summary>
		static GameObject Obj(string name, GameObject parent = null, params Type[] types)
		{
			var go = new GameObject(name, types);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			return go;
		}

		/// <summary>
		/// Labels left at the default "" do not show in Host.Show, which lists only enabled texts
		/// with non-empty text, until the game writes text into them.
		/// </summary>
		static Text Label(string name, GameObject parent, string text = "")
		{
			var label = Obj(name, parent).AddComponent<Text>();
			label.text = text;
			return label;
		}

		/// <summary>
		/// A null onClick adds no listener; TriggerAd is built this way, and its GameObject is
		/// handed to the ad components instead.
		/// </summary>
		static Button Btn(string name, GameObject parent, UnityAction onClick)
		{
			var button = Obj(name, parent).AddComponent<Button>();
			if (onClick != null) button.onClick.AddListener(onClick);
			return button;
		}

		/// <summary>
		/// The prefab build callback adds view T, a Message label and a close button wired to that
		/// view's Close. The T is then fetched with GetComponent from what Engine.Prefab returns.
		/// </summary>
		static T Popup<T>(string name, string message, string closeButton) where T : PopUpViewManager
		{
			return Engine.Prefab(name, go =>
			{
				var view = go.AddComponent<T>();
				Label("Message", go, message);
				Btn(closeButton, go, view.Close);
			}).GetComponent<T>();
		}

		/// <summary>
		/// Triggers come in pairs of trigger name then state name: ("Fly", "crow_fly") maps the Fly
		/// trigger to state crow_fly, and ("StartWalk", "gretel_walk", "StartWork", "gretel_work")
		/// gives two entries.
		/// </summary>
		static Animator Animated(GameObject go, string defaultState, params string[] triggers)
		{
			var animator = go.AddComponent<Animator>();
			var controller = new RuntimeAnimatorController { defaultState = defaultState };
			for (int i = 0; i < triggers.Length; i += 2) controller.triggers[triggers[i]] = triggers[i + 1];
			animator.runtimeAnimatorController = controller;
			return animator;
		}

		/// <summary>
		/// Puts the shared managers under one Singletons root, then builds the title UI and its
		/// TitleSceneManager.
		/// </summary>
		static void Title()
		{
			var singletons = Obj("Singletons");
			singletons.AddComponent<SingletonInitializer>();
			Obj("ResourceManager", singletons).AddComponent<ExResourceManager>();
			Obj("MasterDataManager", singletons).AddComponent<ExMasterDataManager>();
			var audio = Obj("AudioManager", singletons);
			audio.AddComponent<AudioManager>();
			audio.AddComponent<AudioSettings>();
			var overlay = Obj("Overlay", singletons);
			var fade = Obj("Fade", overlay).AddComponent<Image>();
			// The fade image starts hidden; OverlayManager.Fade activates it at the start of each
			// fade and hides it again only when alpha ends at 0.
			fade.gameObject.SetActive(false);
			overlay.AddComponent<OverlayManager>().SetField("fadeImage", fade);
			Obj("FadeManager", singletons).AddComponent<FadeManager>();
			Obj("SceneLoader", singletons).AddComponent<SceneLoader>();
			Obj("ApplicationStateManager", singletons).AddComponent<ApplicationStateManager>();
			Obj("PlayDataManager", singletons).AddComponent<PlayDataManager>();
			Obj("Analytics", singletons).AddComponent<CGoogleAnalytics>();
			Obj("SocialSharer", singletons).AddComponent<SocialSharer>();

			var ui = Obj("UIRoot");
			ui.AddComponent<Canvas>();
			Obj("Title", ui).AddComponent<Image>();
			var manager = Obj("TitleSceneManager").AddComponent<TitleSceneManager>();
			// The full-screen Screen button sends any tap to TitleSceneManager.OnTouchScreen; the
			// host's "tap Screen" reaches it this way.
			Btn("Screen", ui, manager.OnTouchScreen);
			var tapToStart = Label("TapToStart", ui, "TAP TO START").gameObject;
			var progress = Obj("InitializeProgress", ui).AddComponent<InitializeProgress>();
			Label("Loading", progress.gameObject, "Loading...");
			// The OpeningMessage prefab gets a scroll message view whose message field points at a
			// Message label inside the same prefab.
			var opening = Engine.Prefab("OpeningMessage", go => go.AddComponent<PopUpScrollMessageViewManager>().SetField("message", Label("Message", go)));
			// The fade time is 1 second; nextScene must equal a name given to
			// Engine.RegisterScene.
			manager.SetField("nextScene", "InGame").SetField("fadeTime", 1f).SetField("scrollMessage", opening)
				.SetField("tapToStart", tapToStart).SetField("initializeProgress", progress);
		}

		/// <summary>
		/// Builds managers, cameras, spawn points, characters, props, UI, ads and popups, and
		/// creates InGameSceneManager last so that every object it is wired to already exists.
		/// </summary>
		static void InGame()
		{
			var managers = Obj("GameManagers");
			managers.AddComponent<GameLevelManager>();
			managers.AddComponent<StoryRouteManager>();
			managers.AddComponent<ExpItemManager>();
			managers.AddComponent<CollectItemManager>();
			var bonus = managers.AddComponent<BonusManager>();
			var uiManager = managers.AddComponent<UIManager>();
			var cameras = managers.AddComponent<CameraChanger>();
			var capture = managers.AddComponent<CharacterCapture>();

			// Each camera sits on its own object on the given layer: base and level-up on 8,
			// Onigashima on 9, bonus on 10, texture on 11.
			Camera Cam(string name, int layer)
			{
				var camera = Obj(name).AddComponent<Camera>();
				camera.gameObject.layer = layer;
				return camera;
			}
			var levelUpCamera = Cam("LevelUpCamera", 8);
			// Of the cameras, only the level-up camera starts inactive.
			levelUpCamera.gameObject.SetActive(false);
			// One texture camera is shared by CameraChanger and CharacterCapture.
			var textureCamera = Cam("TextureCamera", 11);
			cameras.SetField("baseCamera", Cam("BaseCamera", 8)).SetField("onigashimaCamera", Cam("OnigashimaCamera", 9))
				.SetField("bonusCamera", Cam("BonusCamera", 10)).SetField("levelUpCamera", levelUpCamera).SetField("textureCamera", textureCamera);
			capture.SetField("textureCamera", textureCamera);

			var stage = Obj("Stage");
			var spowner = stage.AddComponent<ExTargetSpowner>();
			// Makes one child per x, named by index, at local (x, 0, 5): Points(enemyPoints, -4,
			// 0, 4) gives Point0 (-4, 0, 5), Point1 (0, 0, 5) and Point2 (4, 0, 5).
			List<Transform> Points(GameObject holder, params float[] xs)
			{
				return xs.Select((x, i) =>
				{
					var point = Obj("Point" + i, holder);
					point.transform.localPosition = new Vector3(x, 0, 5);
					return point.transform;
				}).ToList();
			}
			var enemyPoints = Obj("EnemySpownPositions", stage);
			var levelUpPoint = Obj("LevelUpSpownPosition", stage);
			// This point is placed by world position, unlike the spawn points, which use local
			// positions under their holders.
			levelUpPoint.transform.position = new Vector3(0, 0, 100);
			spowner.SetField("levelUpCharacterSpownPosition", levelUpPoint.transform)
				.SetField("enemySpownPositions", Points(enemyPoints, -4, 0, 4)).SetField("bonusSpownPositions", Points(Obj("BonusSpownPositions", stage), -2, 2))
				.SetField("EnemyHolder", Obj("EnemyHolder", stage)).SetField("CharacterHolder", Obj("CharacterHolder", stage))
				.SetField("CollectionField", Obj("CollectionField", stage)).SetField("BonusCharacterHolder", Obj("BonusCharacterHolder", stage));

			var characters = Obj("Characters");
			var characterSpowner = characters.AddComponent<HandGCharacterSpowner>();
			// Each character gets an animator that starts in model_stand and has StartWalk and
			// StartWork triggers. It also gets an iTweenPath named "path" plus the model name, and
			// the T component carries the model name. With x = -3 the path nodes are (-3, 0, 0),
			// (-3, 0, 10) and (2, 0, 10).
			GameObject Chara<T>(string name, string model, float x) where T : CharaBase
			{
				var go = Obj(name, characters);
				Animated(go, model + "_stand", "StartWalk", model + "_walk", "StartWork", model + "_work");
				var path = go.AddComponent<iTweenPath>();
				path.pathName = "path" + model;
				path.nodes = new List<Vector3> { new Vector3(x, 0, 0), new Vector3(x, 0, 10), new Vector3(x + 5, 0, 10) };
				go.AddComponent<T>().model_name = model;
				return go;
			}
			// The laugh wizard uses the CharaWiz type and is marked as the laugh model after Chara
			// has built it.
			var laugh = Chara<CharaWiz>("WizardLaugh", "wizard_laugh", 0);
			laugh.GetComponent<CharaWiz>().isLaughModel = true;
			characterSpowner.SetField("gretelNormal", Chara<CharaGretel>("Gretel", "gretel", -3)).SetField("hanzelNormal", Chara<CharaGretel>("Hansel", "hansel", -1))
				.SetField("wizardNormal", Chara<CharaWiz>("Wizard", "wizard", 2)).SetField("wizardLaugh", laugh);

			var brazier = Obj("Brazier").AddComponent<BrazierController>();
			brazier.SetField("soulContainer", Engine.Prefab("Soul", go => go.AddComponent<ParticleScaler>()));
			var lamp = Obj("Lamp");
			lamp.AddComponent<MeshRenderer>();
			var blink = lamp.AddComponent<LightBlink>();
			blink.m_fInterval = 2f;
			blink.m_fSwing = 0.5f;
			blink.m_fPivot = 0.5f;
			var crow = Obj("Crow");
			var crowAnimator = Animated(crow, "crow_idle", "Fly", "crow_fly");
			crow.AddComponent<ResumeAnimator>();
			// CrowToggle targets the crow; HideCrow and ShowCrow call its UpdateRegister with
			// false and true, and CrowFly fires the crow's Fly trigger.
			var crowToggle = Obj("CrowToggle").AddComponent<ActiveDeactiveObject>().SetField("target", crow);

			// Stays null until the manager is created near the end of InGame. The menu lambdas
			// capture this variable, not its value, so they work once InGame has finished.
			InGameSceneManager scene = null;
			var ui = Obj("UIRoot");
			ui.AddComponent<Canvas>();
			var menu = Obj("Menu", ui);
			Btn("SmallExpButton", menu, () => scene.OnTouchSmallExpItemUseButton(false));
			// Key is the press action and Value the release action for the host's hold and release
			// commands. A plain tap on the same button calls the use method with false, a hold
			// with true.
			Holds["SmallExpButton"] = new KeyValuePair<Action, Action>(() => scene.OnTouchSmallExpItemUseButton(true), () => scene.OnReleaseExpButton());
			Btn("LargeExpButton", menu, () => scene.OnTouchLargeExpItemUseButton());
			// The StorePanel prefab closes through its tween: the tween's onFinished calls
			// TweenerFinished. StoreButton instantiates a fresh copy under the overlay on every
			// press.
			var storePanel = Engine.Prefab("StorePanel", go =>
			{
				var panel = go.AddComponent<StorePanelManager>();
				var tween = go.AddComponent<TweenMain>();
				tween.onFinished.AddListener(panel.TweenerFinished);
				var use = Btn("UseItem", go, panel.OnClickItemUse);
				Label("Label", use.gameObject);
				panel.SetField("CloseTweener", tween).SetField("MyCoin", Label("MyCoin", go)).SetField("UseButton", use).SetField("Description", Label("Description", go));
				Btn("CloseStore", go, panel.OnClickClose);
			});
			Btn("StoreButton", menu, () => OverlayManager.Instance.AddItem(storePanel));
			var subMenu = Obj("SubMenu", ui);
			Label("SubMenuTitle", subMenu, "メニュー");
			// The sub menu starts hidden; ExSubMenuManager gets both the sub menu and the ad menu,
			// and SubMenuButton drives it.
			subMenu.SetActive(false);
			var adMenu = Obj("AdMenu", ui);
			// The same TriggerAd object goes to ExMainMenu and to AdsMoviePublishChecker as
			// adMovieButton.
			var triggerAd = Btn("TriggerAd", adMenu, null).gameObject;
			var triggerAdTime = Obj("TriggerAdTime", adMenu);
			Label("Time", triggerAdTime);
			adMenu.AddComponent<ExMainMenu>().SetField("triggerAd", triggerAd).SetField("triggerAdTime", triggerAdTime);
			var subMenuManager = Obj("SubMenuManager", ui).AddComponent<ExSubMenuManager>().SetField("subMenu", subMenu).SetField("adMenu", adMenu);
			Btn("SubMenuButton", menu, subMenuManager.OnTouch);
			var gauge = Obj("ExpGauge", ui);
			gauge.AddComponent<ExpGauge>().SetField("fill", Obj("Fill", gauge).AddComponent<Image>());

			var cutin = Obj("CutinPanel", ui);
			var cutinAnimation = cutin.AddComponent<CutoinAnimation>();
			cutinAnimation.image = cutin.AddComponent<Image>();
			cutinAnimation.interval = 0.2f;
			// Makes count sprites over 750x400 textures named prefix plus index;
			// Frames("cutin_rich_", 4) gives cutin_rich_0 to cutin_rich_3.
			Sprite[] Frames(string name, int count)
			{
				return Enumerable.Range(0, count).Select(i => Sprite.Create(new Texture2D(750, 400) { name = name + i }, new Rect(0, 0, 750, 400), Vector2.zero)).ToArray();
			}
			// The simple and rich cut-ins each have one override entry, for level 7, with its own
			// frame set of the same length.
			cutinAnimation.SetField("simpleSprites", Frames("cutin_simple_", 3)).SetField("richSprites", Frames("cutin_rich_", 4))
				.SetField("simpleLevelSprites", new List<CutoinAnimation.LevelSprites> { new CutoinAnimation.LevelSprites { level = 7, sprites = Frames("cutin_simple_lv7_", 3) } })
				.SetField("richLevelSprites", new List<CutoinAnimation.LevelSprites> { new CutoinAnimation.LevelSprites { level = 7, sprites = Frames("cutin_rich_lv7_", 4) } });

			// The evolution notice is a hidden scene object rather than a prefab; closing it makes
			// the character spawner spawn a character.
			var evolutionInfo = Obj("EvolutionInfo", ui).AddComponent<PopUpViewManager>();
			Label("Message", evolutionInfo.gameObject, "進化しました！");
			Btn("CloseEvolutionInfo", evolutionInfo.gameObject, evolutionInfo.Close);
			evolutionInfo.OnClose.AddListener(() => characterSpowner.SpownCharacter());
			evolutionInfo.gameObject.SetActive(false);

			// The content is 1800 wide in a 600-wide viewport, which is three viewport widths,
			// matching the "/3" page label. The host's drag command moves it.
			var scroll = Obj("ScrollView", ui, typeof(RectTransform));
			var viewport = Obj("Viewport", scroll, typeof(RectTransform));
			((RectTransform)viewport.transform).sizeDelta = new Vector2(600, 400);
			var content = Obj("Content", viewport, typeof(RectTransform));
			((RectTransform)content.transform).sizeDelta = new Vector2(1800, 400);
			var snap = scroll.AddComponent<SnapScrollRect>();
			snap.viewport = (RectTransform)viewport.transform;
			snap.content = (RectTransform)content.transform;
			snap.vertical = false;
			var page = Label("Page", ui, "1/3");
			// h is a zero-based page index: h = 0 shows "1/3" and h = 2 shows "3/3".
			snap.OnUpdateSelect.AddListener((h, v) => page.text = (h + 1) + "/3");

			Btn("HideCrow", ui, () => crowToggle.UpdateRegister(false));
			Btn("ShowCrow", ui, () => crowToggle.UpdateRegister(true));
			Btn("CrowFly", ui, () => crowAnimator.SetTrigger("Fly"));

			var ads = Obj("Ads");
			var adsManager = ads.AddComponent<ExAdsManager>();
			ads.AddComponent<AdsPublishChecker>();
			ads.AddComponent<AdsMoviePublishChecker>().SetField("adMovieButton", triggerAd);
			Obj("ItemCountZeroInst", ads).AddComponent<AndCController>();
			Obj("Banner", ads).AddComponent<AMoAdController>();
			Obj("TriggerAdMovie", ads).AddComponent<UnityAdsPlayer>();
			Obj("LargeExpItemZero", ads).AddComponent<UnityAdsPlayer>();
			// The ads manager keeps the popup's GameObject, not its view component.
			adsManager.SetField("giveBonusItemInfo", Popup<PopUpViewManager>("BonusItemInfo", "ボーナスアイテムをもらいました", "CloseBonusItemInfo").gameObject);

			// In the SharePanel prefab, every share button belongs to one SocialSharerManager,
			// whose point is "bonusstage"; the panel closes through its tween's onFinished.
			var sharePanel = Engine.Prefab("SharePanel", go =>
			{
				var panel = go.AddComponent<SharerPanelManager>();
				var tween = go.AddComponent<TweenMain>();
				tween.onFinished.AddListener(panel.TweenerFinished);
				var social = Obj("Social", go).AddComponent<SocialSharerManager>();
				social.SetField("point", "bonusstage")
					.SetField("twitter", Btn("Twitter", social.gameObject, social.SendTwitterShareBanner).gameObject)
					.SetField("facebook", Btn("Facebook", social.gameObject, social.SendFacebookShareBanner).gameObject)
					.SetField("line", Btn("LINE", social.gameObject, social.SendLineShareBanner).gameObject);
				panel.SetField("CloseTweener", tween).SetField("shareBonusComment", Label("Comment", go)).SetField("shareInfomation", Label("Info", go));
				Btn("CloseShare", go, panel.OnClickClose);
			});
			// Each banner copy refers to the SharePanel prefab, and the banner closes itself when
			// its finish tween ends.
			var banner = Engine.Prefab("BonusBanner", go =>
			{
				var sharer = go.AddComponent<SharerManager>();
				var tween = go.AddComponent<TweenMain>();
				tween.onFinished.AddListener(sharer.Close);
				sharer.SetField("text", Label("Count", go)).SetField("finishTweener", tween).SetField("SharerPanel", sharePanel);
				Btn("BonusBanner", go, sharer.OnClickBanner);
			});
			// BonusManager and InGameSceneManager share the same target spawner.
			bonus.SetField("bonusBanner", banner).SetField("targetSpowner", spowner);
			uiManager.SetField("mainUI", menu);

			var routeSelect = Engine.Prefab("RouteSelect", go =>
			{
				var view = go.AddComponent<StoryRouteSelectPopUpViewManager>();
				Label("Message", go, "どちらの物語を進めますか？");
				Btn("Route1", go, view.OnSelectRoute1);
				Btn("Route2", go, view.OnSelectRoute2);
			});
			var largeItemZero = Engine.Prefab("LargeExpItemZeroPanel", go =>
			{
				var panel = go.AddComponent<AdsPanelManager>();
				Label("Message", go, "動画を見てボーナスタイム！");
				Btn("PlayMovie", go, panel.OnClickPlay);
				Btn("CloseMoviePanel", go, panel.Close);
			});
			scene = Obj("InGameSceneManager").AddComponent<InGameSceneManager>();
			// The cut-in panel's PopUpViewManager sits on the same object as CutoinAnimation; the
			// largeItemZeroMoviePanel and storyRouteSelectPanel fields get components fetched from
			// what Engine.Prefab returned.
			scene.SetField("cutinPanel", cutin.AddComponent<PopUpViewManager>()).SetField("characterSpowner", characterSpowner).SetField("menu", menu)
				.SetField("targetSpowner", spowner).SetField("levelupEffect", Engine.Prefab("LevelUpEffect", go => go.AddComponent<ParticleScaler>()))
				.SetField("expGauge", gauge).SetField("largeItemZeroMoviePanel", largeItemZero.GetComponent<AdsPanelManager>())
				.SetField("clearInfomation", Popup<PopUpViewManager>("ClearInfo", "物語をクリアしました！", "CloseClearInfo"))
				.SetField("storyRouteView", Popup<PopUpViewManager>("StoryRouteView", "魔法使いが現れた…", "CloseStory"))
				.SetField("storyRouteSelectPanel", routeSelect.GetComponent<StoryRouteSelectPopUpViewManager>())
				.SetField("evolutionInfomation", evolutionInfo);
		}
	}
}
