using System.Collections.Generic;
using System.Linq;
using Balance;
using HUD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 16, 19, 20 and 22: survival mode, tutorials, HUD and effects, the animation viewer.</summary>
public class ExtrasTests : GameTest
{
	GameStructure Structure()
	{
		var path = new PathData { length = 35, rangeZoneStart = 0.4f, rangeZoneEnd = 0.8f };
		var structure = ScriptableObject.CreateInstance<GameStructure>();
		structure.episodes = new[] { new EpisodeStructure {
			monsters = new[] { assets.zombie, assets.brute },
			scenes = new[] { new SceneStructure { sceneName = LevelScene.Name, levelStart = 1, pathInScene = new ScenePathData { pathData = new[] { path, path } } } },
		} };
		return structure;
	}

	SurvivalModeStarter Starter(int levelReached)
	{
		assets = LevelScene.Register();
		assets.brute.levelUnlocked = 3;
		Progress.data.levelReached = levelReached;
		var starter = new GameObject("Survival", typeof(SurvivalModeStarter)).GetComponent<SurvivalModeStarter>();
		starter.gameData = Structure();
		starter.sceneManager = new GameObject("SceneManager", typeof(global::SceneManager)).GetComponent<global::SceneManager>();
		starter.unlockedOnLevelReached = 2;
		starter.lockedNotification = Build.UI(null, "Locked", Vector2.zero, Vector2.zero).AddComponent<Menu>();
		Host.Step();
		return starter;
	}

	[Fact]
	public void SurvivalModeIsLockedUntilItsLevelIsReached()
	{
		Starter(1).StartSurvivalMode();
		Host.Step();
		Assert.NotNull(Find<Menu>(m => m.name == "Locked"));
		Assert.Null(Host.loadedScene);
		Assert.False(SurvivalMode.isSurvivalMode);
	}

	[Fact]
	public void SurvivalModePlaysEndlessWavesOfUnlockedMonstersThatGrowUntilTheSceneIsLeft()
	{
		Starter(2).StartSurvivalMode();
		Host.Step();
		Assert.Equal(LevelScene.Name, Host.loadedScene);
		Assert.True(SurvivalMode.isSurvivalMode);
		Assert.Null(Find<LevelData>());
		Assert.False(PauseGame.IsPaused());

		var killed = new Dictionary<int, HashSet<Monster>> { { 1, new HashSet<Monster>() }, { 2, new HashSet<Monster>() } };
		Until(() => {
			int wave = Find<SpawningManager>().currentWave;
			foreach (Monster m in Object.FindObjectsOfType<Monster>().Where(m => m.GetComponent<Health>().IsAlive() && m.GetComponent<StateMachine>().currentState != null)) {
				if (killed.ContainsKey(wave)) killed[wave].Add(m);
				m.GetComponent<Health>().Kill();
			}
			return wave == 3;
		}, 120);
		Host.Step();
		Assert.Equal("3", Find<Text>(t => t.name == "Counter").text);
		Assert.All(killed.Values.SelectMany(k => k), m => Assert.StartsWith("Zombie", m.name));
		Assert.True(killed[2].Count > killed[1].Count);
		Assert.Null(Find<Menus.LevelCompleted>());

		Host.LoadScene(LevelScene.Name);
		Host.Step();
		Assert.False(SurvivalMode.isSurvivalMode);
		Assert.Null(Find<SurvivalMode>());
	}

	[Fact]
	public void TheCalculatorSizesGroupsByDifficultyAndTheWeaponsUnlockedFromTheGivenMonsters()
	{
		LoadArena();
		GameStructure structure = Structure();
		PathData path = structure.episodes[0].scenes[0].pathInScene.pathData[0];
		Monster[] zombies = { assets.zombie };
		int Count(MonsterGroup g) { return g.monsters.Sum(t => t.count); }

		int easy = Count(Calculator.GenerateGroupWithDiff(0.3f, structure, path, zombies, 1, 1));
		int hard = Count(Calculator.GenerateGroupWithDiff(0.6f, structure, path, zombies, 1, 1));
		int armed = Count(Calculator.GenerateGroupWithDiff(0.3f, structure, path, zombies, 1, 2));
		Assert.InRange(hard, 2 * easy - 1, 2 * easy + 1);
		Assert.True(armed > easy);
		Assert.Equal(1, Count(Calculator.GenerateGroupWithDiff(0f, structure, path, zombies, 1, 1)));
		MonsterGroup mixed = Calculator.GenerateGroupWithDiff(0.6f, structure, path, new[] { assets.zombie, assets.brute }, 1, 1);
		Assert.All(mixed.monsters, t => Assert.Contains(t.entity, new[] { assets.zombie, assets.brute }));
	}

	T Tutorial<T>(bool replay = false) where T : TutorialBase
	{
		T tutorial = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
		tutorial.tutorialPrefab = Build.PrefabUI("Arrow", new Vector2(40, 40), typeof(UIOverSceneObject)).GetComponent<RectTransform>();
		tutorial.replay = replay;
		tutorial.secondsBeforeReplay = 2;
		return tutorial;
	}

	static UIOverSceneObject[] Arrows() { return Object.FindObjectsOfType<UIOverSceneObject>().Where(u => u.name.StartsWith("Arrow")).ToArray(); }

	[Fact]
	public void TheShootingTutorialPointsAtTheFirstMonsterUntilItIsACorpse()
	{
		LoadLevel();
		Tutorial<ShootingTutorial>();
		Until(() => Arrows().Length == 1, 5);
		Transform monster = Arrows()[0].root;
		Host.Step();
		Assert.Equal(Camera.main.WorldToScreenPoint(monster.position), Arrows()[0].transform.position);

		monster.GetComponent<Health>().Kill();
		Until(() => Arrows().Length == 0, 3);
		Assert.NotNull(monster.GetComponent<Corpse>());
	}

	[Fact]
	public void TheExplosiveTutorialReplaysWhileNoExplosiveIsUsed()
	{
		LoadLevel();
		Tutorial<ExplosiveTutorial>(replay: true);
		Host.Step();
		Assert.Single(Arrows());
		Host.Run(2.1f);
		Assert.Equal(2, Arrows().Length);

		assets.grenade.GetComponent<Ammo>().currentAmmo--;
		Host.Run(4.1f);
		Assert.Equal(2, Arrows().Length);
	}

	[Fact]
	public void TheWeaponSwitchAndTowerTutorialsCloseOnceTheirActionIsDone()
	{
		Progress.data.levelReached = 2;
		LoadArena();
		Tutorial<WeaponSwitchTutorial>().gameObject.AddComponent<ItemSelectedEventListener>();
		Tutorial<TowerCreateTutorial>();
		Host.Step();
		Host.Step();
		UIOverSceneObject[] arrows = Arrows();
		Assert.Equal(2, arrows.Length);
		Assert.Contains(arrows, a => a.transform.parent.name == "Slot1");
		Assert.Contains(arrows, a => a.root == Find<TowerMilestone>().transform);

		Find<ItemBar>(b => b.name == "Weapons").slots[0].onClick.Invoke();
		Host.Step();
		Host.Step();
		Assert.Single(Arrows());
		Find<TowerCreator>().slotParent.GetComponentsInChildren<Button>()[0].onClick.Invoke();
		Host.Step();
		Host.Step();
		Assert.Empty(Arrows());
	}

	[Fact]
	public void MonsterHealthbarsShowOnDamageFollowTheMonsterFadeAndFadeUpTheDamage()
	{
		LoadLevel();
		Until(() => Object.FindObjectsOfType<Monster>().Any(m => m.GetComponent<StateMachine>().currentState != null), 5);
		Monster monster = Object.FindObjectsOfType<Monster>().First(m => m.GetComponent<StateMachine>().currentState != null);
		monster.GetComponent<Health>().ApplyDamage(10, Health.DamageFrom.Bullets);
		MonsterHealthbar bar = Find<MonsterHealthbar>();
		Assert.True(bar.IsVisible());
		Host.Step();
		Assert.Equal(Camera.main.WorldToScreenPoint(monster.transform.position), bar.transform.position);
		Assert.Equal(20f / 30f, bar.transform.GetChild(0).localScale.x, 3);
		Assert.NotNull(Find<Text>(t => t.text == "-10"));

		Host.Run(1.1f);
		Assert.False(bar.IsVisible());
		Assert.Equal(0f, bar.GetComponent<Image>().color.a, 2);
	}

	[Fact]
	public void StartAndMultiKillMessagesFadeUp()
	{
		LoadLevel();
		Assert.NotNull(Find<Text>(t => t.text == "Defend the farm!"));
		Until(() => Object.FindObjectsOfType<Monster>().Count(m => m.GetComponent<StateMachine>().currentState != null) >= 2, 5);
		foreach (Monster m in Object.FindObjectsOfType<Monster>().Take(2)) m.GetComponent<Health>().Kill();
		Host.Step();
		Assert.NotNull(Find<Text>(t => t.text == "Double kill!"));
	}

	[Fact]
	public void TheCameraZoomsForWideScreensShakesAndFlashesAndTheHealthbarFlashesOnHits()
	{
		LoadLevel();
		Transform cam = Camera.main.transform;
		Vector3 at = cam.position;
		Assert.Equal(50f, Camera.main.fieldOfView);

		EventManager.instance.RaiseEvent(new ScreenShakeEvent());
		EventManager.instance.RaiseEvent(new ScreenFlashEvent(Color.red));
		EventManager.instance.RaiseEvent(new PlayerHitEvent(5));
		Host.Step();
		Assert.NotEqual(at, cam.position);
		Assert.NotNull(Graphics.lastBlitMaterial);
		Assert.Equal("Flash", Find<Healthbar>().healthFlash.currentState);
		Host.Run(0.3f);
		Assert.Equal(at, cam.position);
		Assert.Null(Graphics.lastBlitMaterial);
	}

	[Fact]
	public void FogPulsingAndUIOverSceneObjectsFollowTheirSettings()
	{
		LoadArena();
		Enviro.Fog fog = new GameObject("Fog").AddComponent<Enviro.Fog>();
		fog.color = Color.red;
		fog.start = 5;
		fog.end = 40;
		Pulsing pulsing = new GameObject("Pulse").AddComponent<Pulsing>();
		pulsing.startAtTime0 = true;
		pulsing.duration = 1;
		GameObject box = new GameObject("Box", typeof(BoxCollider));
		box.transform.position = new Vector3(0, 0, 20);
		GameObject ui = Build.UI(null, "Over", Vector2.zero, Vector2.zero, typeof(Image), typeof(UIOverSceneObject), typeof(UIButtonOverObject));
		ui.GetComponent<UIOverSceneObject>().root = ui.GetComponent<UIButtonOverObject>().root = box.transform;
		ui.GetComponent<UIButtonOverObject>().image = ui.GetComponent<Image>();
		Host.Step();

		Assert.Equal(Color.red, RenderSettings.fogColor);
		Assert.Equal(40, RenderSettings.fogEndDistance);
		Assert.Equal(Camera.main.WorldToScreenPoint(box.transform.position), ui.transform.position);
		Assert.True(ui.GetComponent<RectTransform>().sizeDelta.x > 10);
		var scales = new List<float>();
		for (int i = 0; i < 120; i++) {
			Host.Step();
			scales.Add(pulsing.transform.localScale.x);
		}
		Assert.InRange(scales.Min(), 1f, 1.02f);
		Assert.InRange(scales.Max(), 1.18f, 1.2f);
	}

	[Fact]
	public void TheAnimationViewerShowsTheChosenMonstersClipsWithoutItsLogic()
	{
		assets = LevelScene.Register();
		GameObject canvas = new GameObject("Canvas", typeof(Canvas));
		GameObject panel = Host.Child(canvas, "MonsterPanel");
		foreach (string list in new[] { "MonstersList", "AnimationList" }) {
			Dropdown dropdown = Host.Child(panel, list, typeof(Dropdown)).GetComponent<Dropdown>();
			dropdown.captionText = Host.Child(dropdown.gameObject, "Caption", typeof(Text)).GetComponent<Text>();
		}
		Host.Child(panel, "AnimLength", typeof(Text));
		Host.Child(panel, "Frames", typeof(Text));
		AnimationViewer viewer = new GameObject("Viewer").AddComponent<AnimationViewer>();
		viewer.monsters = new[] { assets.zombie, assets.brute };
		viewer.animationData.Add(new AnimationViewer.MonsterAnimations { monster = assets.zombie, clips = new[] { new AnimationClip { name = "Walk", length = 1.5f, frameRate = 24 } } });
		viewer.animationData.Add(new AnimationViewer.MonsterAnimations { monster = assets.brute, clips = new[] { new AnimationClip { name = "Smash", length = 2f, frameRate = 30 }, new AnimationClip { name = "Roar", length = 3f } } });
		Host.Step();

		Assert.Equal("Length: 1.5 sec", panel.transform.FindChild("AnimLength").GetComponent<Text>().text);
		Assert.Equal("FPS: 24", panel.transform.FindChild("Frames").GetComponent<Text>().text);
		Dropdown monsters = panel.transform.FindChild("MonstersList").GetComponent<Dropdown>();
		Dropdown clips = panel.transform.FindChild("AnimationList").GetComponent<Dropdown>();
		monsters.value = 1;
		viewer.SelectMonster();
		Host.Step();
		GameObject shown = Find<Animation>().gameObject;
		Assert.StartsWith("Brute", shown.name);
		Assert.Empty(shown.GetComponents<MonoBehaviour>());
		Assert.Null(shown.GetComponent<Animator>());
		Assert.Single(Object.FindObjectsOfType<Animation>());
		Assert.Equal(new[] { "Smash", "Roar" }, clips.options);

		clips.value = 1;
		viewer.SelectAnimation();
		Assert.Equal("Length: 3 sec", panel.transform.FindChild("AnimLength").GetComponent<Text>().text);
		viewer.PlayAnimation();
		Assert.Equal("Roar", shown.GetComponent<Animation>().playing);
	}
}
