// Host-side level scene, built in code the way the Unity scene holds it: camera, canvas with the HUD and menus,
// player with weapons and a skin, two paths with spawners, zones and managers; and each level's LevelData prefab,
// which ResourceManager instantiates into it (how one scene plays several levels).
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CameraEffects;
using HUD;
using Menus;
using static Build;

public static class LevelScene
{
	/// <summary>
	/// Registered with the host at the end of Register and loaded by every level milestone on the
	/// map, so levels 1 to 3 all run under this one scene name.
	/// </summary>
	public const string Name = "Level1";
	/// <summary>
	/// Shared by the explosives bar in Scene and the level 1 tutorial arrow in LevelData. The bar
	/// sits at (560, 40) and its slot 0 at offset 0, so the arrow's local position of (560, 40)
	/// lands on that slot. Changing one of them without the other moves the arrow off the grenade.
	/// </summary>
	const float ExplosivesBarX = 560;

	/// <summary>
	/// Set by Register and read by LevelData, Tutorial, Bar and Scene. Scene runs later, through
	/// the host's scene callback, so Register must have run before the level scene is built.
	/// </summary>
	public static LevelAssets assets;

	/// <summary>Makes the assets and registers the level's scene and resources, as the Unity build holds them.</summary>
	public static LevelAssets Register()
	{
		// Assigned before the loop below, because LevelData and Tutorial read this static field
		// rather than taking the assets as a parameter.
		assets = new LevelAssets();
		// The item pools are registered under fixed resource paths. The same pool objects are also
		// handed directly to the bars, the arsenal and LevelReachedEventListener in Scene.
		Host.RegisterResource("Items/Weapons", assets.weapons);
		Host.RegisterResource("Items/Explosives", assets.explosives);
		Host.RegisterResource("Items/Potions", assets.potions);
		Host.RegisterResource("Skins", assets.skins);

		// Episode 1 only. Each pass registers level N's LevelData prefab and a LevelIntro prefab
		// under the names ResourcePath builds from (1, N).
		for (int level = 1; level <= 3; level++) {
			Host.RegisterResource(ResourcePath.LevelDataPrefabName(1, level), LevelData(level));
			// Each intro holds a single screen: a Menu with a Close button. The screen gets its
			// RectTransform before the Menu component is added.
			GameObject intro = Prefab("LevelIntro", typeof(LevelIntro));
			GameObject screen = Prefab("IntroScreen");
			screen.AddComponent<RectTransform>();
			Menu introMenu = screen.AddComponent<Menu>();
			introMenu.closeBtn = Child(screen, "Close", Vector3.zero, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
			intro.GetComponent<LevelIntro>().screens = new[] { introMenu };
			Host.RegisterResource(ResourcePath.LevelIntroPrefabName(1, level), intro);
		}

		// Only the builder is registered here. Scene itself is not run now; the host calls it when
		// it builds the scene, while the prefabs above are made once, in this call.
		Host.RegisterScene(Name, Scene);
		return assets;
	}

	/// <summary>A level's own content, instantiated into the level scene by ResourceManager: its waves, money bonus,
	/// tutorials, weather and the monsters that are not spawned in waves.</summary>
	static GameObject LevelData(int level)
	{
		LevelAssets a = assets;
		GameObject data = Prefab("LevelData", typeof(LevelData), typeof(GroupContainer));
		// Grows by 50 per level: 100, 150 and 200 for levels 1, 2 and 3.
		data.GetComponent<LevelData>().moneyBonus = 50 + 50 * level;
		GroupContainer waves = data.GetComponent<GroupContainer>();
		// Groups are handed to the two spawners in turn: a wave is two groups.
		if (level == 1) {
			// In level 1, wave 0 is 2 zombies followed by 1 zombie with 1 brute, and wave 1 is a
			// single group of 2 brutes.
			waves.groups = new[] { Group(0, a.zombie, 2), Group(0, a.zombie, 1, a.brute, 1), Group(1, a.brute, 2) };
			Tutorial<ShootingTutorial>(data);
			ExplosiveTutorial explosiveTutorial = Tutorial<ExplosiveTutorial>(data);
			// The explosive tutorial repeats. Its secondsBeforeReplay of 10 comes from Tutorial.
			explosiveTutorial.replay = true;
			// Its arrow goes under the canvas at its own position: over the explosives bar's first slot, the grenade.
			// A one-shot effect, shown for less than the replay interval: one arrow per replay.
			Effect arrow = PrefabUI("ArrowExplosive", new Vector2(40, 40), typeof(UIOverSceneObject), typeof(Animator)).AddComponent<Effect>();
			arrow.GetComponent<Animator>().runtimeAnimatorController = Effect(4f, "OnEffectCompleted");
			// Replaces the shared tutorial arrow that Tutorial assigned, so this line must follow
			// the Tutorial call.
			explosiveTutorial.tutorialPrefab = arrow.GetComponent<RectTransform>();
			// Uses the same y of 40 as the bars that Scene builds.
			explosiveTutorial.tutorialPrefab.localPosition = new Vector2(ExplosivesBarX, 40);
		} else if (level == 2) {
			waves.groups = new[] {
				Group(0, a.zombie, 2, a.shooter, 1), Group(0, a.kamikaze, 1, a.transit, 1),
				Group(1, a.rusher, 1, a.zombie, 2), Group(1, a.doctor, 1, a.zombie, 1),
			};
			// The weapon-switch tutorial's object also gets an ItemSelectedEventListener.
			Tutorial<WeaponSwitchTutorial>(data).gameObject.AddComponent<ItemSelectedEventListener>();
			Tutorial<TowerCreateTutorial>(data);
			Enviro.Fog fog = Child(data, "Fog", Vector3.zero, typeof(Enviro.Fog)).GetComponent<Enviro.Fog>();
			fog.color = new Color(0.7f, 0.7f, 0.75f);
			fog.start = 10;
			fog.end = 60;
			GameObject yard = Child(data, "ChickenPath", Vector3.zero, typeof(Path));
			// The first and last of the four points are the same, (-6, 0, 1), which closes the
			// yard loop. The chicken is placed on that point, so it starts on the path it loops
			// around.
			yard.GetComponent<Path>().points = new[] { new Vector3(-6, 0, 1), new Vector3(-9, 0, 2), new Vector3(-8, 0, -2), new Vector3(-6, 0, 1) };
			// Only AIPoser and Rigidbody are added here, yet Animator, CapsuleCollider and
			// PathWalker are read from the object below, so they must come with those components.
			GameObject chicken = Child(data, "Chicken", new Vector3(-6, 0, 1), typeof(AIPoser), typeof(Rigidbody));
			chicken.GetComponent<Animator>().runtimeAnimatorController = a.chickenController;
			chicken.GetComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
			chicken.GetComponent<PathWalker>().path = yard.GetComponent<Path>();
			chicken.GetComponent<PathWalker>().loop = true;
			DisableStates(chicken);
		} else {
			// Level 3 has two waves of two groups each. One group in each wave is a lone general
			// or napoleon.
			waves.groups = new[] {
				Group(0, a.spawner, 1, a.zombie, 1), Group(0, a.general, 1),
				Group(1, a.meleeAction, 1, a.brute, 1), Group(1, a.napoleon, 1),
			};
			Child(data, "Rain", Vector3.zero, typeof(Enviro.Rain));
			// Tagged so it can be found by the "NapoleonStatue" tag. It stands at z 24, between
			// the paths' first and second points (z 34 and 22).
			Child(data, "NapoleonStatue", new Vector3(3, 0, 24)).tag = "NapoleonStatue";
		}
		return data;
	}

	/// <summary>
	/// Adds a child named after T (for example "ShootingTutorial") to the level data, with the
	/// shared tutorial arrow and a 10-second replay delay. Callers change either value after the
	/// call, as level 1's explosive tutorial does.
	/// </summary>
	static T Tutorial<T>(GameObject levelData) where T : TutorialBase
	{
		T tutorial = Child(levelData, typeof(T).Name, Vector3.zero, typeof(T)).GetComponent<T>();
		tutorial.tutorialPrefab = assets.tutorialArrow;
		tutorial.secondsBeforeReplay = 10;
		return tutorial;
	}

	/// <summary>
	/// Builds one wave group. With no second monster it holds one MonsterType and secondCount is
	/// ignored; otherwise it holds two. For example, Group(0, zombie, 1, brute, 1) gives wave 0 one
	/// zombie and one brute, with a spawn interval of 1.5.
	/// </summary>
	static MonsterGroup Group(int wave, Monster first, int firstCount, Monster second = null, int secondCount = 0)
	{
		var types = second == null
			? new[] { new MonsterType { entity = first, count = firstCount } }
			: new[] { new MonsterType { entity = first, count = firstCount }, new MonsterType { entity = second, count = secondCount } };
		return new MonsterGroup { monsters = types, monsterSpawnInterval = 1.5f, waveIndex = wave };
	}

	/// <summary>
	/// Builds a four-point path and a spawner on it. side is -1 for the left and 1 for the right
	/// and mirrors x, so Left runs through x -6, -9, -2 and -1 while z falls from 34 to 3, toward
	/// the camera's end.
	/// </summary>
	static MonsterSpawner PathWithSpawner(string name, float side)
	{
		GameObject path = new GameObject(name + "Path", typeof(Path));
		Child(path, "P0", new Vector3(side * 6, 0, 34));
		Child(path, "P1", new Vector3(side * 9, 0, 22));
		Child(path, "P2", new Vector3(side * 2, 0, 12));
		// The melee zone's depth (z 4 to 6) lies between P2 at z 12 and P3 at z 3, so the last leg
		// of each path crosses it.
		Child(path, "P3", new Vector3(side * 1, 0, 3));
		GameObject spawner = new GameObject(name + "Spawner", typeof(MonsterSpawner));
		spawner.GetComponent<MonsterSpawner>().path = path.GetComponent<Path>();
		spawner.GetComponent<MonsterSpawner>().spawnRange = 1f;
		return spawner.GetComponent<MonsterSpawner>();
	}

	/// <summary>A bar of item slots along the bottom of the screen, each a button with its ammo count.</summary>
	static ItemBar Bar(GameObject canvas, string name, ItemPool items, float x)
	{
		// Each item takes 56 of width, and each slot is 48 square at x = 56 * i. Three items give
		// a 168-wide bar with slots at 0, 56 and 112.
		GameObject bar = UI(canvas, name, new Vector2(x, 40), new Vector2(56 * items.items.Length, 56), typeof(ItemBar));
		var slots = new Button[items.items.Length];
		for (int i = 0; i < slots.Length; i++) {
			GameObject slot = UI(bar, "Slot" + i, new Vector2(56 * i, 0), new Vector2(48, 48), typeof(Image), typeof(Button));
			slot.GetComponent<Image>().raycastTarget = true;
			Label(slot, "Ammo", Vector2.zero);
			slots[i] = slot.GetComponent<Button>();
			// Slots whose item carries an Explosive also get an ExplosiveButton pointing at it;
			// the other slots do not.
			if (items.items[i].GetComponent<Explosive>() != null) slot.AddComponent<ExplosiveButton>().explosive = items.items[i].GetComponent<Explosive>();
		}
		return ItemBarOf(bar.GetComponent<ItemBar>(), items, slots, assets);
	}

	static void Scene()
	{
		LevelAssets a = assets;

		// The camera sits 9 up and 9 behind the origin, pitched 30 degrees down toward the field
		// where the paths end.
		GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(Setup));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 9, -9);
		cam.transform.rotation = Quaternion.Euler(30, 0, 0);
		cam.GetComponent<Setup>().screenFlashShader = new Shader { name = "ScreenFlash" };

		new GameObject("EventSystem", typeof(EventSystem));
		new GameObject("InputManager", typeof(InputManager));
		new GameObject("Localization", typeof(LocalizationManager)).GetComponent<LocalizationManager>().languageData = a.languages;
		new GameObject("ResourceManager", typeof(ResourceManager));
		new GameObject("LevelIntroManager", typeof(LevelIntroManager));
		// Kept in a local because the LevelCompleted menu's default event uses it to load the map
		// scene.
		var sceneManager = new GameObject("SceneManager", typeof(global::SceneManager)).GetComponent<global::SceneManager>();
		sceneManager.loadingMessage = Str("Strings/Loading");

		// Canvas and HUD.
		GameObject canvas = new GameObject("Canvas", typeof(Canvas), typeof(TextFadeUpEventListener));
		// A zero-sized holder under which the fade-up texts are parented.
		GameObject healthbarParent = UI(canvas, "HealthbarParent", Vector2.zero, Vector2.zero);
		canvas.GetComponent<TextFadeUpEventListener>().textPrefab = a.fadeUpText;
		canvas.GetComponent<TextFadeUpEventListener>().parent = healthbarParent.transform;

		// The top row is at y 700: the wave counter, money and health sit at x 60, 200 and 340.
		GameObject waves = UI(canvas, "WaveCounter", new Vector2(60, 700), new Vector2(100, 20), typeof(WaveCounter));
		Label(waves, "Counter", Vector2.zero);
		GameObject money = UI(canvas, "Money", new Vector2(200, 700), new Vector2(100, 20), typeof(Money));
		Label(money, "Amount", Vector2.zero);
		// Uses LevelMoney here, where the map scene's Money uses TotalMoney.
		money.GetComponent<Money>().moneyData = Money.MoneyData.LevelMoney;
		GameObject health = UI(canvas, "Healthbar", new Vector2(340, 700), new Vector2(100, 20), typeof(Healthbar), typeof(Animator));
		health.GetComponent<Healthbar>().health = UI(health, "Health", Vector2.zero, new Vector2(100, 20), typeof(Image)).GetComponent<Image>();
		health.GetComponent<Healthbar>().healthFlash = health.GetComponent<Animator>();
		// The healthbar's controller is built in place. Idle loops, and the GoToFlash trigger
		// plays a Flash state 0.3 long that returns to Idle.
		health.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "Healthbar" };
		health.GetComponent<Animator>().runtimeAnimatorController.AddState("Idle", null, 1f, loop: true);
		health.GetComponent<Animator>().runtimeAnimatorController.AddState("Flash", "GoToFlash", 0.3f, next: "Idle");
		GameObject bullets = UI(canvas, "BulletStack", new Vector2(1100, 40), new Vector2(200, 20), typeof(BulletStack));
		bullets.GetComponent<BulletStack>().bulletPrefab = a.bulletIcon;

		GameObject messages = new GameObject("Messages", typeof(OnStartMessages), typeof(WaveClearedEventListener), typeof(MonsterKillEventListener));
		messages.GetComponent<OnStartMessages>().messages = new[] { new OnStartMessages.StartupMessage { localizedText = Str("Strings/Start/Defend"), duration = 2 } };
		messages.GetComponent<WaveClearedEventListener>().localizedText = new[] { Str("Strings/WaveCleared/Good"), Str("Strings/WaveCleared/Great") };
		messages.GetComponent<MonsterKillEventListener>().localizedText = new[] { Str("Strings/MultiKill/Double"), Str("Strings/MultiKill/Triple"), Str("Strings/MultiKill/Massacre") };
		// Chained assignment: all three message components get size 36, and on the next line white
		// text.
		messages.GetComponent<OnStartMessages>().size = messages.GetComponent<WaveClearedEventListener>().size = messages.GetComponent<MonsterKillEventListener>().size = 36;
		messages.GetComponent<OnStartMessages>().color = messages.GetComponent<WaveClearedEventListener>().color = messages.GetComponent<MonsterKillEventListener>().color = Color.white;

		// Menus.
		GameObject menus = UI(canvas, "Menus", Vector2.zero, Vector2.zero, typeof(MenuManager), typeof(LevelCompletedEventListener));
		Menu hud = MenuUI<Menu>(menus, "HUD");
		// The HUD stays up during play, so showing it does not pause the game.
		hud.pauseGame = false;
		LevelCompleted completed = MenuUI<LevelCompleted>(menus, "LevelCompleted");
		completed.levelIndex = Label(completed.gameObject, "Level", Vector2.zero);
		completed.episodeIndex = Label(completed.gameObject, "Episode", Vector2.zero);
		completed.money = Label(completed.gameObject, "Money", Vector2.zero);
		completed.winner = UI(completed.gameObject, "Winner", Vector2.zero, Vector2.zero, typeof(Image)).GetComponent<Image>();
		completed.loser = UI(completed.gameObject, "Loser", Vector2.zero, Vector2.zero, typeof(Image)).GetComponent<Image>();
		completed.winnerText = Label(completed.gameObject, "WinnerText", Vector2.zero);
		completed.loserText = Label(completed.gameObject, "LoserText", Vector2.zero);
		completed.closeBtn = UI(completed.gameObject, "ToMap", Vector2.zero, new Vector2(80, 40), typeof(Button)).GetComponent<Button>();
		// The close button calls ProceedToMenu. Loading the map is hung on defaultEvents, not on
		// the button itself.
		completed.closeBtn.onClick.AddListener(completed.ProceedToMenu);
		completed.defaultEvents.AddListener(() => sceneManager.LoadScene(MapScene.Name));
		PotionScreen potionScreen = MenuUI<PotionScreen>(menus, "PotionScreen");
		potionScreen.textCountdown = Label(potionScreen.gameObject, "Countdown", Vector2.zero);
		potionScreen.potionItems = a.potions;
		UI(potionScreen.gameObject, "Resurrect", Vector2.zero, new Vector2(80, 40), typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(potionScreen.Resurrect);
		Menu potionShop = MenuUI<Menu>(menus, "PotionShop");
		// The potion shop's offer sells the Potion IAP type through an IAP shop built under that
		// menu.
		IAPOffer(potionShop.gameObject, "PotionOffer", IAPShop(potionShop.gameObject, menus, a), IAPItem.IAPType.Potion);
		ItemInfoMenu itemInfo = MenuUI<ItemInfoMenu>(menus, "ItemInfo");
		itemInfo.image = UI(itemInfo.gameObject, "Image", Vector2.zero, new Vector2(64, 64), typeof(Image)).GetComponent<Image>();
		itemInfo.itemName = Label(itemInfo.gameObject, "Name", Vector2.zero);
		itemInfo.description = Label(itemInfo.gameObject, "Description", Vector2.zero);
		itemInfo.unlockedEpisode = Label(itemInfo.gameObject, "Episode", Vector2.zero);
		itemInfo.unlockedLevel = Label(itemInfo.gameObject, "Level", Vector2.zero);
		itemInfo.closeBtn = UI(itemInfo.gameObject, "Close", Vector2.zero, new Vector2(40, 40), typeof(Button)).GetComponent<Button>();
		menus.AddComponent<ShowItemInfoListener>().menu = itemInfo;
		// Fetched before the lambdas below, which capture it to switch menus on click.
		MenuManager menuManager = menus.GetComponent<MenuManager>();
		itemInfo.closeBtn.onClick.AddListener(() => menuManager.ShowMenu(hud));
		// The bars sit along y 40 at x 400, 560 and 880. Clicking a locked item in any of them
		// shows the item info menu.
		foreach (ItemBar bar in new[] { Bar(canvas, "Weapons", a.weapons, 400), Bar(canvas, "Explosives", a.explosives, ExplosivesBarX), Bar(canvas, "Potions", a.potions, 880) }) {
			bar.itemInfoMenu = itemInfo;
			bar.clickOnLockedItem.AddListener(() => menuManager.ShowMenu(itemInfo));
		}
		// The HUD is the first current menu. The other menus are reached only through the
		// listeners wired here.
		menuManager.currentMenu = hud;
		potionShop.closeBtn = UI(potionShop.gameObject, "Close", Vector2.zero, new Vector2(40, 40), typeof(Button)).GetComponent<Button>();
		// Closing the potion shop leads to the level-completed menu, not back to the HUD.
		potionShop.closeBtn.onClick.AddListener(() => menuManager.ShowMenu(completed));
		// At level end the listener picks between the completed menu and the potion screen. From
		// the potion screen, the player either goes on to the completed menu or opens the potion
		// shop.
		menus.GetComponent<LevelCompletedEventListener>().menu = completed;
		menus.GetComponent<LevelCompletedEventListener>().potionMenu = potionScreen;
		potionScreen.goToLevelMenu.AddListener(() => menuManager.ShowMenu(completed));
		potionScreen.showPotionIAPMenu.AddListener(() => menuManager.ShowMenu(potionShop));

		// Player, facing the path.
		GameObject player = new GameObject("Player", typeof(Player), typeof(Arsenal), typeof(AudioSource));
		player.GetComponent<Animator>().runtimeAnimatorController = a.playerController;
		player.GetComponent<SphereCollider>().center = new Vector3(0, 1, 0);
		player.GetComponent<Player>().skinData = a.skins;
		player.GetComponent<Player>().weaponsAudioSource = player.GetComponent<AudioSource>();
		Arsenal arsenal = player.GetComponent<Arsenal>();
		arsenal.weaponData = a.weapons;
		arsenal.explosiveData = a.explosives;
		arsenal.roosterData.rooster = a.rooster;
		// Resurrecting selects the potion item in the arsenal, then returns to the HUD.
		potionScreen.onResurrect.AddListener(() => {
			arsenal.OnItemSelected(a.potion);
			menuManager.ShowMenu(hud);
		});

		// Two paths from the woods to the farm, a spawner on each, and the melee zone before the player.
		MonsterSpawner left = PathWithSpawner("Left", -1);
		MonsterSpawner right = PathWithSpawner("Right", 1);
		// A trigger box 16 wide and 2 deep, centred at (0, 1, 5). It spans x -8 to 8 and z 4 to 6,
		// across the last leg of both paths.
		GameObject zone = new GameObject("ZoneMelee", typeof(BoxCollider), typeof(ZoneMelee));
		zone.transform.position = new Vector3(0, 1, 5);
		zone.GetComponent<BoxCollider>().size = new Vector3(16, 2, 2);
		zone.GetComponent<BoxCollider>().isTrigger = true;

		// Its BoxCollider is read below without being added, so it comes with ZoneExplosive. The
		// box is 40 by 46, centred at z 12, so it spans z -11 to 35, covering both paths from z
		// 34. Its top face sits at y 0.
		GameObject field = new GameObject("ZoneExplosive", typeof(ZoneExplosive));
		field.transform.position = new Vector3(0, -0.5f, 12);
		field.GetComponent<BoxCollider>().size = new Vector3(40, 1, 46);

		// The tower build spot: a 2-unit box raised 1 unit. Its tower pool and creator GUI come
		// from the assets.
		GameObject milestone = new GameObject("TowerMilestone", typeof(BoxCollider), typeof(TowerMilestone));
		milestone.transform.position = new Vector3(5, 0, 10);
		milestone.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		milestone.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		milestone.GetComponent<TowerMilestone>().towerPool = a.towers;
		milestone.GetComponent<TowerMilestone>().guiPrefab = a.towerCreator.gameObject;

		GiftManager gifts = new GameObject("GiftManager", typeof(GiftManager)).GetComponent<GiftManager>();
		gifts.giftPrefab = a.gifts;
		// Gift delays run from 8 to 15 in normal levels and from 5 to 10 in survival mode.
		gifts.minGiftTime = 8;
		gifts.maxGiftTime = 15;
		gifts.minTimeSurvivalMode = 5;
		gifts.maxTimeSurvivalMode = 10;

		// The left spawner comes first, then the right.
		new GameObject("SpawningManager", typeof(SpawningManager)).GetComponent<SpawningManager>().spawners = new[] { left, right };

		GameObject level = new GameObject("Level", typeof(VictoryManager), typeof(LevelReachedEventListener));
		LevelReachedEventListener reached = level.GetComponent<LevelReachedEventListener>();
		reached.itemPools = new[] { a.weapons, a.explosives, a.potions };
		reached.effectParent = canvas.transform;
		reached.presentEffect = a.itemPresent;

		GameObject jukebox = new GameObject("Jukebox", typeof(Jukebox), typeof(JukeboxLevelStartListener), typeof(JukeboxLevelEndListener), typeof(JukeboxLevelCompletedListener));
		Jukebox music = jukebox.GetComponent<Jukebox>();
		music.mixer = a.mixer;
		// Snapshots are looked up by name in the level mixer. The background preset comes from the
		// separate background mixer.
		music.startLevel = a.mixer.FindSnapshot("StartLevel");
		music.winnerPresets = a.mixer.FindSnapshot("Winner");
		music.loserPresets = a.mixer.FindSnapshot("Loser");
		music.menuPresets = a.mixer.FindSnapshot("Menu");
		music.ingamePresets = a.mixer.FindSnapshot("Ingame");
		music.backgroundPreset = a.backgroundMixer.FindSnapshot("Background");
	}
}
