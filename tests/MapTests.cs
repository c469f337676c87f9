/*
 * Checks the map scene and the start flow: milestone locks and previews, energy spending and
 * refilling, camera scrolling, settings, menus, Escape handling and monster info banners.
 * Milestone finds a milestone by levelIndex, and ButtonOver finds the UI button whose
 * UIButtonOverObject root is that milestone. Persistence is tested by calling Progress.SaveToFile,
 * clearing the statics with RestartGame and loading again, so the values must come back from the
 * save folder. Energy and menus are driven both through their buttons and through direct calls
 * such as ShowMenu and OnStartLevel.
 */
using System;
using System.Linq;
using CameraEffects;
using HUD;
using Menus;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>The level map, energy, first start, settings, monster info and menus.</summary>
public class MapTests : GameTest
{
	static LevelMilestone Milestone(int level) { return Find<LevelMilestone>(m => m.levelIndex == level); }

	static Button ButtonOver(LevelMilestone m)
	{
		// First throws when no button is over the milestone.
		return UnityEngine.Object.FindObjectsOfType<Button>().First(b => b.GetComponent<UIButtonOverObject>() && b.GetComponent<UIButtonOverObject>().root == m.transform);
	}

	[Fact]
	public void MilestonesAreLockedUnlockedOrCurrentAndShowWhatArrivesThere()
	{
		// With level 2 reached, milestones 1 and 2 are enabled, 3 is not, and a single lock mesh
		// stands at (-1, 0, 30).
		LoadMap(levelReached: 2);
		Transform parent = Find<Canvas>().transform.FindChild("LevelMillestoneParent");

		Assert.True(Milestone(1).enabled && Milestone(2).enabled);
		Assert.False(Milestone(3).enabled);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<MeshFilter>(), f => f.name.StartsWith("Lock") && f.transform.position == new Vector3(-1, 0, 30));
		// Milestone 1 has a positive y scale and the reached milestone 2 a negative one.
		Assert.True(Milestone(1).transform.localScale.y > 0);
		Assert.True(Milestone(2).transform.localScale.y < 0);
		// Only the two enabled milestones get "Level" labels.
		Assert.Equal(new[] { "Level 1", "Level 2" }, parent.GetComponentsInChildren<Text>().Select(t => t.text).Where(t => t.StartsWith("Level")).OrderBy(t => t));
		Assert.Single(parent.GetComponentsInChildren<Image>(), i => i.name.StartsWith("LevelReachedEffect"));
		// The single reached effect sits at milestone 2's screen point.
		Assert.Equal(Camera.main.WorldToScreenPoint(Milestone(2).transform.position), Find<Image>(i => i.name.StartsWith("LevelReachedEffect")).transform.position);

		Monster[] shown = UnityEngine.Object.FindObjectsOfType<Monster>();
		// The map previews a zombie near z 0 at a quarter scale and a brute beyond z 14.
		Assert.Contains(shown, m => m.name.StartsWith("Zombie") && m.transform.position.z < 1 && m.transform.localScale.x == 0.25f);
		Assert.Contains(shown, m => m.name.StartsWith("Brute") && m.transform.position.z > 14);
		Sprite[] items = parent.GetComponentsInChildren<Image>().Where(i => i.name.StartsWith("ItemSlot")).Select(i => i.sprite).ToArray();
		Assert.Contains(assets.pistol.GetComponent<ItemUI>().icon, items);
		Assert.Contains(assets.rifle.GetComponent<ItemUI>().icon, items);
	}

	[Fact]
	public void ATappedMilestoneSpendsEnergyAndLoadsItsLevelAfterItsSound()
	{
		LoadMap(levelReached: 2);
		Energy energy = Find<Energy>();
		// Energy starts full at 6, and tapping a milestone spends 1.
		Assert.Equal(6, energy.energy);
		ButtonOver(Milestone(2)).onClick.Invoke();

		Assert.Equal(5, energy.energy);
		Assert.Equal("StartLevel", assets.mixer.snapshot.name);
		Assert.Single(Milestone(2).GetComponent<AudioSource>().played);
		// One frame later the map is still loaded, and the level arrives within 1 s, after the
		// start sound.
		Host.Step();
		Assert.Equal(MapScene.Name, Host.loadedScene);
		Until(() => Host.loadedScene == LevelScene.Name, 1);
		Assert.Equal(1, Progress.currentEpisode);
		Assert.Equal(2, Progress.currentLevel);
		// A money bonus of 150 shows that level 2's data was loaded.
		Assert.Equal(150, Find<LevelData>().moneyBonus);
	}

	[Fact]
	public void WithoutEnergyAMilestoneOpensTheEnergyInfoInstead()
	{
		// Starting the refill now keeps energy from refilling during the test.
		Progress.data.energyData.lastEnergyRefillStart = DateTime.Now;
		LoadMap();
		Find<Energy>().energy = 0;
		ButtonOver(Milestone(1)).onClick.Invoke();
		Host.Run(1);

		Assert.Equal(MapScene.Name, Host.loadedScene);
		Assert.True(Find<EnergyInfo>().gameObject.activeSelf);
		Assert.Equal(0, Find<Energy>().energy);
	}

	[Fact]
	public void SideScrollingStartsAtTheReachedMilestoneAndMovesWithinItsBounds()
	{
		LoadMap(levelReached: 3);
		Transform cam = Camera.main.transform;
		// The camera starts at z 30, the reached milestone 3.
		Assert.Equal(30, cam.position.z, 2);

		// Dragging 100 pixels left with the button held must move the camera.
		Input.SetMouse(new Vector3(600, 300, 0), true);
		Host.Step();
		Input.SetMouse(new Vector3(500, 300, 0), true);
		Host.Step();
		Assert.NotEqual(30, cam.position.z, 2);
		Input.SetMouse(new Vector3(500, 300, 0), false);
		Host.Step();
		float z = cam.position.z;

		Button moveLeft = Find<Button>(b => b.name == "MoveLeft"), moveRightFast = Find<Button>(b => b.name == "MoveRightFast");
		moveLeft.onClick.Invoke();
		Host.Run(0.5f);
		// MoveLeft raises z and MoveRightFast lowers it; after 20 fast presses z stays within -5
		// to 45.
		Assert.True(cam.position.z > z);
		moveRightFast.onClick.Invoke();
		Host.Run(3);
		Assert.True(cam.position.z < z);
		for (int i = 0; i < 20; i++) moveRightFast.onClick.Invoke();
		Host.Run(3);
		Assert.InRange(cam.position.z, -5, 45);

	}

	[Fact]
	public void EnergyStartsFullRefillsOverTimeAlsoWhileAwayAndCanBeBought()
	{
		LoadMap();
		Energy energy = Find<Energy>();
		Assert.Equal(6, energy.energy);
		energy.OnStartLevel();
		Assert.Equal(5, energy.energy);

		energy.energy = 2;
		// Resuming 150 s after the refill start raises energy from 2 to 4 with about 30 s left,
		// which fits one unit per 60 s: 2 × 60 + 30 = 150.
		Progress.data.energyData.lastEnergyRefillStart = DateTime.Now.AddSeconds(-150);
		Host.ApplicationPause(false);
		Assert.Equal(4, energy.energy);
		EnergyInfo info = Find<MenuManager>().GetComponentsInChildren<EnergyInfo>(true)[0];
		Find<MenuManager>().ShowMenu(info);
		Host.Step();
		Assert.Matches("^0:(29|30)$", info.countdown.text);
		// The refill option is hidden at 4 energy and shown at 0.
		Assert.False(info.refillOption.gameObject.activeSelf);
		info.closeBtn.onClick.Invoke();
		// 31 s later the third unit arrives, giving 5, and the label reads "5/6".
		Host.Run(31);
		Assert.Equal(5, energy.energy);
		Assert.Equal("5/6", energy.amount.text);

		energy.energy = 0;
		Find<MenuManager>().ShowMenu(info);
		Host.Step();
		Assert.True(info.refillOption.gameObject.activeSelf);
		Assert.Equal("200", info.refillButton.transform.FindChild("MoneyText").GetComponent<Text>().text);
		// The refill costs 200: the first press leaves energy at 0, and with 500 money it fills to
		// 6, leaves 300 and saves 6.
		info.refillButton.onClick.Invoke();
		Assert.Equal(0, energy.energy);
		Progress.data.money = 500;
		info.refillButton.onClick.Invoke();
		Assert.Equal(6, energy.energy);
		Assert.Equal(300, Progress.data.money);
		Assert.Equal(6, Serializer.Load().energyData.currentEnergy);
	}

	[Fact]
	public void AFirstStartGoesToTheFirstLevelAndLaterStartsToTheMapKeepingOneStoreAndAchievements()
	{
		StartGame();
		// On a first start, Play goes straight to level 1 with its intro.
		Find<Button>(b => b.name == "Play").onClick.Invoke();
		Host.Step();
		Assert.Equal(LevelScene.Name, Host.loadedScene);
		Assert.Equal(1, Progress.currentLevel);
		Assert.NotNull(Find<LevelIntro>());
		// A load through the game's SceneManager takes two frames.
		Find<global::SceneManager>().LoadScene(MapScene.Name);
		Host.Step();
		Host.Step();
		ButtonOver(Milestone(1)).onClick.Invoke();
		Until(() => Host.loadedScene == LevelScene.Name, 1);
		Host.LoadScene(MapScene.Name);
		// After several scene loads exactly one StoreBinder and one AchievementManager exist.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<StoreBinder>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<AchievementManager>());

		// After saving, resetting the host and statics and starting again, the Intro button leads
		// to the map.
		Progress.SaveToFile();
		Host.Reset();
		RestartGame();
		StartGame();
		Find<Button>(b => b.name == "Intro").onClick.Invoke();
		Host.Step();
		Assert.Equal(MapScene.Name, Host.loadedScene);
	}

	[Fact]
	public void SettingsTurnMusicAndSoundOffAndTheNextLanguageRelabelsTheScreen()
	{
		LoadMap();
		Settings settings = Find<MenuManager>().GetComponentsInChildren<Settings>(true)[0];
		Find<MenuManager>().ShowMenu(settings);
		Host.Step();
		Text title = settings.transform.FindChild("Title").GetComponent<Text>();
		Assert.Equal("Defend the farm!", title.text);
		float volume;

		// Turning the toggles off sets both mixer volumes to -80 and clears both flags in the
		// progress settings.
		settings.musicOnOff.isOn = false;
		settings.soundOnOff.isOn = false;
		Assert.True(assets.mixer.GetFloat("MusicVolume", out volume) && volume == -80);
		Assert.True(assets.mixer.GetFloat("SfxVolume", out volume) && volume == -80);
		Assert.False(Progress.data.settings.musicOn || Progress.data.settings.sfxOn);

		// The Language button moves to the next language and relabels the title; a further
		// LanguageChange returns to index 0 and the English title.
		settings.transform.FindChild("Language").GetComponent<Button>().onClick.Invoke();
		Assert.Equal("!הווחה לע ןגה", title.text);
		settings.LanguageChange();
		Assert.Equal(0, Progress.data.settings.languageIndex);
		Assert.Equal("Defend the farm!", title.text);

		Progress.SaveToFile();
		RestartGame();
		// The mixer is forced to 0 before loading, so the -80 seen afterwards comes from the saved
		// settings.
		assets.mixer.SetFloat("MusicVolume", 0);
		Host.LoadScene(MapScene.Name);
		Host.Step();
		Assert.True(assets.mixer.GetFloat("MusicVolume", out volume) && volume == -80);
		settings = Find<MenuManager>().GetComponentsInChildren<Settings>(true)[0];
		Find<MenuManager>().ShowMenu(settings);
		Host.Step();
		Assert.False(settings.musicOnOff.isOn);
	}

	[Fact]
	public void MapMenusShowOneAtATimeWithoutPausingAndEscapeClosesThemOrQuitsFromTheBareMap()
	{
		LoadMap();
		MenuManager menus = Find<MenuManager>();
		Settings settings = menus.GetComponentsInChildren<Settings>(true)[0];

		// Opening settings hides the MapMenu HUD without pausing.
		Find<Button>(b => b.name == "SettingsButton").onClick.Invoke();
		Assert.True(settings.gameObject.activeSelf);
		Assert.False(Find<Menu>(m => m.name == "MapMenu") != null);
		Assert.False(PauseGame.IsPaused());

		// Input.ReleaseKey simulates releasing Escape; a single frame handles it.
		Input.ReleaseKey(KeyCode.Escape);
		Host.Step();
		Assert.False(settings.gameObject.activeSelf);
		Assert.NotNull(Find<Menu>(m => m.name == "MapMenu"));
		Assert.False(PauseGame.IsPaused());
		Assert.False(Host.quitRequested);

		// On a save with levelReached 1 the survival button shows its locked notice in place of the HUD.
		Find<Button>(b => b.name == "SurvivalButton").onClick.Invoke();
		// Here the survival lock notice replaces MapMenu, and Escape brings MapMenu back.
		Assert.NotNull(Find<Menu>(m => m.name == "SurvivalLocked"));
		Assert.Null(Find<Menu>(m => m.name == "MapMenu"));
		Input.ReleaseKey(KeyCode.Escape);
		Host.Step();
		Assert.Null(Find<Menu>(m => m.name == "SurvivalLocked"));
		Assert.NotNull(Find<Menu>(m => m.name == "MapMenu"));
		Assert.False(Host.quitRequested);

		// The gold offer's Buy on the bare map: the unpaid store's failure menu shows over the HUD, and Escape closes only it.
		Find<IAPItem>().buyButton.onClick.Invoke();
		Assert.NotNull(Find<Menu>(m => m.name == "IAPFailed"));
		Input.ReleaseKey(KeyCode.Escape);
		Host.Step();
		Assert.Null(Find<Menu>(m => m.name == "IAPFailed"));
		Assert.NotNull(Find<Menu>(m => m.name == "MapMenu"));
		Assert.False(Host.quitRequested);

		// Escape on the bare map, with no menu open, requests quitting.
		Input.ReleaseKey(KeyCode.Escape);
		Host.Step();
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void AMenuCanBeOpenedFromAnotherSceneWhileItLoads()
	{
		LoadMap();
		// The open request is made before the map loads again; the first frame shows the loading
		// box.
		Find<MenuManager>().ShowMenuFromOtherScene("EnergyInfo/Settings");
		Find<global::SceneManager>().LoadScene(MapScene.Name);
		Host.Step();
		Assert.Equal("Loading...", GUI.lastBoxText);

		Host.Step();
		// By the second frame, Settings is no longer pending and EnergyInfo is the current menu,
		// with both menus present.
		Assert.True(MenuManager.PendingOpen("Settings") == false);
		Assert.True(Find<MenuManager>().currentMenu is EnergyInfo);
		Assert.NotNull(Find<Settings>());
		Assert.NotNull(Find<EnergyInfo>());
	}

	[Fact]
	public void UnseenMonsterBannersQueueOnTheInfoButtonWhichOpensTheInfoMenu()
	{
		LoadMap(levelReached: 2);
		Host.Step();
		Button button = Find<Button>(b => b.name == "InfoButton");
		// The first banner is the zombie, with a reward of 20.
		button.onClick.Invoke();
		InfoMenu menu = Find<InfoMenu>();
		Assert.Equal("A zombie walks to the farm and bites.", menu.text.text);
		Assert.Equal("20", menu.reward.text);
		Assert.Equal("ZombiePicture", menu.image.sprite.name);
		menu.closeBtn.onClick.Invoke();
		Assert.NotNull(Find<Menu>(m => m.name == "MapMenu"));

		var rewards = new System.Collections.Generic.List<string>();
		// The loop presses the info button each frame until it disappears and records each reward
		// shown.
		for (Host.Step(); Find<Button>(b => b.name == "InfoButton") != null; Host.Step()) {
			Find<Button>(b => b.name == "InfoButton").onClick.Invoke();
			rewards.Add(Find<InfoMenu>().reward.text);
		}
		Assert.Equal(new[] { "40", "30", "25", "30", "30", "10" }, rewards);
		// One banner opened first and six in the loop make seven shown flags; the remaining
		// entries stay unseen.
		Assert.Equal(new[] { true, true, true, true, true, true, true, false, false, false, false }, Progress.data.monsterInfo.Select(i => i.shown));

		Progress.SaveToFile();
		RestartGame();
		Host.LoadScene(MapScene.Name);
		// After a save and restart, the seen banners do not come back within 0.5 s.
		Host.Run(0.5f);
		Assert.Null(Find<Button>(b => b.name == "InfoButton"));
	}
}
