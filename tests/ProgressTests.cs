/*
 * Tests the static Progress state: money collection, the level frontier when a level is completed,
 * and a round trip of the save file through a game restart.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
	[Fact]
	public void CollectedMoneyCountsForTheSaveAndForTheLevel()
	{
		Progress.CollectMoney(30);
		// Collecting 30 and then -10 leaves 20, both in the saved money and in the money counted
		// for the level, so a negative amount subtracts.
		Progress.CollectMoney(-10);

		Assert.Equal(20, Progress.data.money);
		Assert.Equal(20, Progress.moneyLevel);
	}

	[Fact]
	public void CompletingTheFrontierLevelAdvancesItOnceAndAReplayedLevelDoesNot()
	{
		var reached = new List<int>();
		EventManager.instance.AddListener<LevelRechedEvent>(e => reached.Add(e.level));
		Progress.currentEpisode = 1;
		Progress.currentLevel = 1;

		// Completing episode 1 level 1 moves levelReached to 2 and raises LevelRechedEvent once,
		// with level 1. The second call replays a level already behind the frontier, so nothing
		// changes.
		Progress.OnLevelCompleted();
		Progress.OnLevelCompleted();

		Assert.Equal(2, Progress.data.levelReached);
		Assert.Equal(new[] { 1 }, reached);
	}

	[Fact]
	public void SavedProgressItemsAndSkinsComeBackAfterARestart()
	{
		// Register supplies the level assets. Their item components hold ammo, upgrade levels and
		// skin locks, which are saved along with Progress.data. No save file exists at the start.
		LevelAssets assets = LevelScene.Register();
		Assert.False(Serializer.SaveExists());
		Progress.data.levelReached = 3;
		Progress.data.money = 1234;
		Progress.data.skinId = 1;
		Progress.data.settings.musicOn = false;
		Progress.data.energyData.currentEnergy = 4;
		Progress.data.energyData.lastEnergyRefillStart = new System.DateTime(2026, 12, 1, 10, 0, 0);
		Progress.data.monsterInfo = new[] { new InfoBannerProgress { shown = true }, new InfoBannerProgress() };
		assets.rifle.GetComponent<Ammo>().currentAmmo = 7;
		assets.rifle.GetComponent<Damage>().damage.level = 2;
		assets.pistol.GetComponent<Ammo>().ammo.level = 1;
		assets.skins.skins[1].locked = false;

		Progress.SaveToFile();
		// Resetting the item values after saving proves that the values checked after RestartGame
		// come from the file, not from what stayed in memory.
		assets.rifle.GetComponent<Ammo>().currentAmmo = 0;
		assets.rifle.GetComponent<Damage>().damage.level = 0;
		assets.pistol.GetComponent<Ammo>().ammo.level = 0;
		assets.skins.skins[1].locked = true;
		RestartGame();

		Assert.True(Serializer.SaveExists());
		Assert.Equal(3, Progress.data.levelReached);
		Assert.Equal(1234, Progress.data.money);
		Assert.Equal(1, Progress.data.skinId);
		Assert.False(Progress.data.settings.musicOn);
		Assert.Equal(4, Progress.data.energyData.currentEnergy);
		Assert.Equal(new System.DateTime(2026, 12, 1, 10, 0, 0), Progress.data.energyData.lastEnergyRefillStart);
		Assert.Equal(new[] { true, false }, System.Linq.Enumerable.Select(Progress.data.monsterInfo, i => i.shown));
		Assert.Equal(7, assets.rifle.GetComponent<Ammo>().currentAmmo);
		Assert.Equal(2, assets.rifle.GetComponent<Damage>().damage.level);
		Assert.Equal(1, assets.pistol.GetComponent<Ammo>().ammo.level);
		Assert.False(assets.skins.skins[1].locked);
	}
}
