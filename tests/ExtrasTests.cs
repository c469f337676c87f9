/*
 * Drives survival mode, tutorial arrows, HUD effects, level fog and the animation viewer through
 * the GameTest helpers. Each test loads a scene, advances the simulated host frame by frame with
 * Host.Step, Host.Run or Until, and then checks the objects it finds. The survival tests also
 * check the static SurvivalMode.isSurvivalMode flag, which has to be cleared once the scene is
 * left. The Arrows helper tells the tutorial arrows that follow a scene object apart from those
 * placed over the UI.
 */
using System.Collections.Generic;
using System.Linq;
using Balance;
using HUD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Survival mode, tutorials, HUD and effects, the animation viewer.</summary>
public class ExtrasTests : GameTest
{
	/// <summary>Presses the map's survival mode button.</summary>
	void StartSurvivalMode(int levelReached)
	{
		// LoadMap sets levelReached before the map scene loads, so the survival button's lock
		// check sees the given level.
		LoadMap(levelReached);
		// Invoking onClick runs the listeners directly, without an input event; any scene change
		// it starts only happens on a later Host.Step, which is why callers step afterwards.
		Find<Button>(b => b.name == "SurvivalButton").onClick.Invoke();
	}

	[Fact]
	public void SurvivalModeIsLockedUntilItsLevelIsReached()
	{
		// With level 1 reached, survival mode must stay locked.
		StartSurvivalMode(1);
		Host.Step();
		Menu locked = Find<Menu>(m => m.name == "SurvivalLocked");
		// The map is still loaded and the flag is still off, so the lock stopped the start and did
		// not merely show a notice on top of it.
		Assert.Equal(MapScene.Name, Host.loadedScene);
		Assert.False(SurvivalMode.isSurvivalMode);
		locked.closeBtn.onClick.Invoke();
		Assert.False(locked.gameObject.activeSelf);
	}

	[Fact]
	public void SurvivalModePlaysEndlessWavesOfUnlockedMonstersThatGrowUntilTheSceneIsLeft()
	{
		StartSurvivalMode(2);
		Host.Step();
		Assert.Equal(LevelScene.Name, Host.loadedScene);
		Assert.True(SurvivalMode.isSurvivalMode);
		// Survival runs without a LevelData object, so its waves do not come from a level's fixed
		// data.
		Assert.Null(Find<LevelData>());
		Assert.False(PauseGame.IsPaused());

		// Monsters are recorded only for waves 1 and 2; wave 3 monsters are killed but not
		// recorded because ContainsKey fails for them.
		var killed = new Dictionary<int, HashSet<Monster>> { { 1, new HashSet<Monster>() }, { 2, new HashSet<Monster>() } };
		// The wave is killed once it has all spawned and started (a kamikaze's explosion kills those around it).
		Until(() => {
			int wave = Find<SpawningManager>().currentWave;
			Monster[] living = Object.FindObjectsOfType<Monster>().Where(m => m.GetComponent<Health>().IsAlive()).ToArray();
			// Killing waits while a spawner is running or a living monster has no state yet, so a
			// wave is never killed while only partly spawned.
			if (MonsterSpawner.SpawnInProgress() || living.Any(m => m.GetComponent<StateMachine>().currentState == null)) return false;
			foreach (Monster m in living) {
				if (killed.ContainsKey(wave)) killed[wave].Add(m);
				m.GetComponent<Health>().Kill();
			}
			// The loop ends once the wave counter reaches 3, after two waves have been cleared;
			// Until checks every 1/60 s for up to 120 simulated seconds.
			return wave == 3;
		}, 120);
		Host.Step();
		// In survival the counter shows only the wave number, not the "wave/total" form a level
		// shows.
		Assert.Equal("3", Find<Text>(t => t.name == "Counter").text);
		// Every recorded monster must have levelUnlocked of 2 or lower, matching the levelReached
		// of 2 passed to StartSurvivalMode.
		Assert.All(killed.Values.SelectMany(k => k), m => Assert.True(m.levelUnlocked <= 2));
		// Wave 2 must be strictly larger than wave 1, so waves grow.
		Assert.True(killed[2].Count > killed[1].Count);
		Assert.Null(Find<Menus.LevelCompleted>());

		// Loading the level scene straight through the host must clear both the static flag and
		// the SurvivalMode object.
		Host.LoadScene(LevelScene.Name);
		Host.Step();
		Assert.False(SurvivalMode.isSurvivalMode);
		Assert.Null(Find<SurvivalMode>());
	}

	[Fact]
	public void TheCalculatorSizesGroupsByDifficultyAndTheWeaponsUnlockedFromTheGivenMonsters()
	{
		// The arena only supplies the loaded structure and assets; the calculator is called
		// directly.
		LoadArena();
		GameStructure structure = assets.gameStructure;
		PathData path = structure.episodes[0].scenes[0].pathInScene.pathData[0];
		Monster[] zombies = { assets.zombie };
		int Count(MonsterGroup g) { return g.monsters.Sum(t => t.count); }

		// Between easy and armed only the last argument changes, from 1 to 2, and the group must
		// grow.
		int easy = Count(Calculator.GenerateGroupWithDiff(0.3f, structure, path, zombies, 1, 1));
		int hard = Count(Calculator.GenerateGroupWithDiff(0.6f, structure, path, zombies, 1, 1));
		int armed = Count(Calculator.GenerateGroupWithDiff(0.3f, structure, path, zombies, 1, 2));
		// Doubling the difficulty must give twice the count, within one either way; for example,
		// an easy count of 4 allows a hard count of 7 to 9.
		Assert.InRange(hard, 2 * easy - 1, 2 * easy + 1);
		Assert.True(armed > easy);
		// Difficulty 0 still yields exactly one monster.
		Assert.Equal(1, Count(Calculator.GenerateGroupWithDiff(0f, structure, path, zombies, 1, 1)));
		MonsterGroup mixed = Calculator.GenerateGroupWithDiff(0.6f, structure, path, new[] { assets.zombie, assets.brute }, 1, 1);
		// A mixed group may contain only the prefabs it was offered.
		Assert.All(mixed.monsters, t => Assert.Contains(t.entity, new[] { assets.zombie, assets.brute }));
	}

	/// <summary>Tutorial arrows over a scene object (monster or milestone), or over the UI when overScene is false.</summary>
	static UIOverSceneObject[] Arrows(bool overScene)
	{
		// A non-null root means the arrow follows a scene transform, and a null root means it sits
		// on the UI; the "Arrow" name prefix keeps other UIOverSceneObject users out.
		return Object.FindObjectsOfType<UIOverSceneObject>().Where(u => u.name.StartsWith("Arrow") && (u.root != null) == overScene).ToArray();
	}

	[Fact]
	public void TheShootingTutorialPointsAtTheFirstMonsterUntilItIsACorpse()
	{
		LoadLevel();
		Until(() => Arrows(true).Length == 1, 5);
		Transform monster = Arrows(true)[0].root;
		// One more frame lets the arrow move to the monster's current screen point before the
		// exact comparison.
		Host.Step();
		Assert.Equal(Camera.main.WorldToScreenPoint(monster.position), Arrows(true)[0].transform.position);

		monster.GetComponent<Health>().Kill();
		// The arrow must go within 3 s of the kill, by which time the monster has turned into a
		// Corpse.
		Until(() => Arrows(true).Length == 0, 3);
		Assert.NotNull(monster.GetComponent<Corpse>());
	}

	[Fact]
	public void TheExplosiveTutorialReplaysOnceAPeriodWhileNoExplosiveIsUsed()
	{
		LoadLevel();
		Host.Step();
		// On the first frame the single UI arrow sits exactly on the grenade's explosive button.
		Assert.Equal(Find<ExplosiveButton>(b => b.explosive.GetComponent<Item>() == assets.grenade).transform.position, Arrows(false).Single().transform.position);
		// Timeline: hidden at 5 s, shown again by 10.1 s, and still a single arrow at 20.1 s, so a
		// replay never adds a second arrow.
		Host.Run(5);
		Assert.Empty(Arrows(false));
		Host.Run(5.1f);
		Assert.Single(Arrows(false));
		Host.Run(10);
		Assert.Single(Arrows(false));

		// Lowering the grenade's ammo stands in for using an explosive; for the next 20.1 s no
		// arrow returns.
		assets.grenade.GetComponent<Ammo>().currentAmmo--;
		Host.Run(20.1f);
		Assert.Empty(Arrows(false));
	}

	[Fact]
	public void TheWeaponSwitchAndTowerTutorialsCloseOnceTheirActionIsDone()
	{
		// The save reaches level 2 before the arena loads, so both of level 2's tutorials start.
		Progress.data.levelReached = 2;
		LoadArena(level: 2);
		Host.Step();
		// The weapon switch arrow is parented to Slot1 on the UI, while the tower arrow follows
		// the TowerMilestone.
		Assert.Equal("Slot1", Arrows(false).Single().transform.parent.name);
		Assert.Equal(Find<TowerMilestone>().transform, Arrows(true).Single().root);

		// Choosing weapon slot 0 completes the switch tutorial; two frames let it react and remove
		// its arrow.
		Find<ItemBar>(b => b.name == "Weapons").slots[0].onClick.Invoke();
		Host.Step();
		Host.Step();
		Assert.Empty(Arrows(false));
		// Pressing the first slot button under TowerCreator builds a tower, which closes the tower
		// tutorial.
		Find<TowerCreator>().slotParent.GetComponentsInChildren<Button>()[0].onClick.Invoke();
		Host.Step();
		Host.Step();
		Assert.Empty(Arrows(true));
	}

	[Fact]
	public void MonsterHealthbarsShowOnDamageFollowTheMonsterFadeAndFadeUpTheDamage()
	{
		LoadLevel();
		// The test waits for a started monster, so the healthbar follows one that is walking.
		Until(() => Object.FindObjectsOfType<Monster>().Any(m => m.GetComponent<StateMachine>().currentState != null), 5);
		Monster monster = Object.FindObjectsOfType<Monster>().First(m => m.GetComponent<StateMachine>().currentState != null);
		monster.GetComponent<Health>().ApplyDamage(10, Health.DamageFrom.Bullets);
		MonsterHealthbar bar = Find<MonsterHealthbar>();
		Assert.True(bar.IsVisible());
		Host.Step();
		Assert.Equal(Camera.main.WorldToScreenPoint(monster.transform.position), bar.transform.position);
		// The fill scale is remaining health over maximum: the test expects 30 − 10 = 20 of 30,
		// checked to three decimals.
		Assert.Equal(20f / 30f, bar.transform.GetChild(0).localScale.x, 3);
		Assert.NotNull(Find<Text>(t => t.text == "-10"));

		// After 1.1 s the bar is hidden and its image alpha has faded to 0.
		Host.Run(1.1f);
		Assert.False(bar.IsVisible());
		Assert.Equal(0f, bar.GetComponent<Image>().color.a, 2);
	}

	[Fact]
	public void StartAndMultiKillMessagesFadeUp()
	{
		LoadLevel();
		// The start message is present as soon as the intro closes; a positive font size and alpha
		// mean it can be seen.
		Text start = Find<Text>(t => t.text == "Defend the farm!");
		Assert.True(start.fontSize > 0 && start.color.a > 0);
		Until(() => Object.FindObjectsOfType<Monster>().Count(m => m.GetComponent<StateMachine>().currentState != null) >= 2, 5);
		// Two kills in the same frame must produce the double kill message.
		foreach (Monster m in Object.FindObjectsOfType<Monster>().Take(2)) m.GetComponent<Health>().Kill();
		Host.Step();
		Text kill = Find<Text>(t => t.text == "Double kill!");
		Assert.True(kill.fontSize > 0 && kill.color.a > 0);
	}

	[Fact]
	public void TheCameraZoomsForWideScreensShakesAndFlashesAndTheHealthbarFlashesOnHits()
	{
		LoadLevel();
		Transform cam = Camera.main.transform;
		Vector3 at = cam.position;
		Assert.Equal(50f, Camera.main.fieldOfView);

		// Shake, flash and hit are all raised in one frame, and a single Step applies them.
		EventManager.instance.RaiseEvent(new ScreenShakeEvent());
		EventManager.instance.RaiseEvent(new ScreenFlashEvent(Color.red));
		EventManager.instance.RaiseEvent(new PlayerHitEvent(5));
		Host.Step();
		Assert.NotEqual(at, cam.position);
		// Graphics.lastBlitMaterial is set when a full-screen blit is drawn, which is how the
		// flash shows.
		Assert.NotNull(Graphics.lastBlitMaterial);
		Assert.Equal("Flash", Find<Healthbar>().healthFlash.currentState);
		// After 0.3 s the camera is back at its exact position and no blit remains, so both shake
		// and flash end within that time.
		Host.Run(0.3f);
		Assert.Equal(at, cam.position);
		Assert.Null(Graphics.lastBlitMaterial);
	}

	[Fact]
	public void TheSecondLevelsFogSetsTheRenderSettingsUntilTheSceneIsLeft()
	{
		// Level 2's scene holds an Enviro.Fog whose values are copied into RenderSettings.
		LoadArena(level: 2);
		Enviro.Fog fog = Find<Enviro.Fog>();
		Assert.Equal(fog.color, RenderSettings.fogColor);
		Assert.Equal(fog.start, RenderSettings.fogStartDistance);
		Assert.Equal(fog.end, RenderSettings.fogEndDistance);

		Host.LoadScene(MapScene.Name);
		// Loading the map must change the fog end distance away from the level's value.
		Assert.NotEqual(fog.end, RenderSettings.fogEndDistance);
	}

	[Fact]
	public void TheAnimationViewerShowsTheChosenMonstersClipsWithoutItsLogic()
	{
		StartGame();
		Host.LoadScene(ViewerScene.Name);
		Host.Step();
		Transform panel = Find<Canvas>().transform.FindChild("MonsterPanel");

		// Before any choice the viewer shows a clip 1 second long at 30 frames per second.
		Assert.Equal("Length: 1 sec", panel.FindChild("AnimLength").GetComponent<Text>().text);
		Assert.Equal("FPS: 30", panel.FindChild("Frames").GetComponent<Text>().text);
		Dropdown monsters = panel.FindChild("MonstersList").GetComponent<Dropdown>();
		Dropdown clips = panel.FindChild("AnimationList").GetComponent<Dropdown>();
		Assert.Contains("Napoleon", monsters.options);
		// Setting the dropdown value selects another model, and the next frame rebuilds the view.
		monsters.value = monsters.options.IndexOf("Shooter");
		Host.Step();
		GameObject shown = Find<Animation>().gameObject;
		Assert.StartsWith("Shooter", shown.name);
		// The shown model has no MonoBehaviours and no Animator, only a legacy Animation, so none
		// of its game logic runs.
		Assert.Empty(shown.GetComponents<MonoBehaviour>());
		Assert.Null(shown.GetComponent<Animator>());
		// Only one Animation exists, so the model shown before was removed.
		Assert.Single(Object.FindObjectsOfType<Animation>());
		Assert.Equal(new[] { "Walk", "Dead", "DeadExplosion", "Attack", "Shoot" }, clips.options);

		// Index 4 is "Shoot" in the list checked above; the length label updates at once, without
		// a Step.
		clips.value = 4;
		Assert.Equal("Length: 0.6 sec", panel.FindChild("AnimLength").GetComponent<Text>().text);
		panel.FindChild("Play").GetComponent<Button>().onClick.Invoke();
		Assert.Equal("Shoot", shown.GetComponent<Animation>().playing);
	}
}
