/*
 * Plays the level scene through the GameTest helpers: waves and the wave counter, tap-driven
 * aiming and shooting, ammo and reloads, the victory sequence, defeat and potion resurrection.
 * Living, Counter and KillAll act only on monsters that are alive and have a state, meaning
 * started ones, since freshly spawned monsters have none yet. Tests subscribe to
 * EventManager.instance after the level loads, because the GameTest constructor clears the event
 * manager. Money, levelReached and the saved file are read through Progress and Serializer to
 * check what the level pays out and saves.
 */
using System.Collections.Generic;
using System.Linq;
using HUD;
using Menus;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>Monsters alive and started (walking their path).</summary>
	static Monster[] Living()
	{
		return Object.FindObjectsOfType<Monster>().Where(m => m.GetComponent<Health>().IsAlive() && m.GetComponent<StateMachine>().currentState != null).ToArray();
	}

	/// <summary>
	/// The counter shows "wave/total", for example "1/2" during the first of two waves.
	/// </summary>
	static string Counter() { return Find<Text>(t => t.name == "Counter").text; }

	[Fact]
	public void WavesSpawnOnTheirPathsAndTheNextOnlyOnceAllAreDead()
	{
		LoadLevel();
		// Level 1's first wave brings four monsters within 10 s, two on each path.
		Until(() => Object.FindObjectsOfType<Monster>().Length == 4, 10);

		Path left = Find<Path>(p => p.name == "LeftPath"), right = Find<Path>(p => p.name == "RightPath");
		// "On a path" means within 3 units of the point where that path starts.
		Assert.Equal(2, Object.FindObjectsOfType<Monster>().Count(m => Vector3.Distance(m.transform.position, left.GetPos(0)) < 3));
		Assert.Equal(2, Object.FindObjectsOfType<Monster>().Count(m => Vector3.Distance(m.transform.position, right.GetPos(0)) < 3));
		Assert.Equal("1/2", Counter());

		Host.Run(5);
		Assert.Equal(1, Find<SpawningManager>().currentWave);
		// Every started monster but one is killed; 3 s later the wave is still 1, so the next wave
		// waits for every monster.
		foreach (Monster m in Living().Skip(1)) m.GetComponent<Health>().Kill();
		Host.Run(3);
		Assert.Equal(1, Find<SpawningManager>().currentWave);

		var texts = new List<string>();
		// The listener is added before the last kill, so the wave clear message is captured.
		EventManager.instance.AddListener<TextFadeUpEvent>(e => texts.Add(e.text));
		Living()[0].GetComponent<Health>().Kill();
		// The last kill moves on to wave 2; an extra frame lets the HUD counter redraw.
		Until(() => Find<SpawningManager>().currentWave == 2, 5);
		Host.Step();
		Assert.Equal("2/2", Counter());
		// Either of the two clear messages is accepted.
		Assert.Contains(texts, t => t == "Wave cleared!" || t == "Great job!");
	}

	[Fact]
	public void ALevelLoadsItsDataAndIntroAndMeleeMonstersHitThePlayer()
	{
		// Registering the level scene directly skips StartGame, so the level loads with the
		// default progress, whose level data carries a money bonus of 100.
		assets = LevelScene.Register();
		Host.LoadScene(LevelScene.Name);
		Host.Step();
		Assert.Equal(100, Find<LevelData>().moneyBonus);
		Menu intro = Find<Menu>(m => m.name.StartsWith("IntroScreen"));
		Assert.True(intro.gameObject.activeSelf);
		// The intro keeps the game paused until it is closed.
		Assert.True(PauseGame.IsPaused());
		intro.closeBtn.onClick.Invoke();
		Assert.False(PauseGame.IsPaused());
		Assert.Equal("Ingame", assets.mixer.snapshot.name);
		Assert.Equal("Background", assets.backgroundMixer.snapshot.name);

		Health player = Find<Player>().GetComponent<Health>();
		Until(() => player.health < player.maxHealth, 60);
		Host.Step();

		Assert.Contains(Object.FindObjectsOfType<Monster>(), m => m.GetComponent<StateMachine>().currentState is Melee.Attack);
		// The healthbar's z angle is 179 − health fraction × 180, to within 1 degree; at half
		// health that is 179 − 90 = 89.
		Assert.Equal(179 - player.health / player.maxHealth * 180, Find<Healthbar>().health.transform.rotation.eulerAngles.z, 1);
	}

	[Fact]
	public void ATapTurnsThePlayerAndShootsTheMonsterWhichDropsACoinWhenKilled()
	{
		LoadLevel();
		// The test waits for a started monster nearer than z 15 before tapping it.
		Until(() => Living().Any(m => m.transform.position.z < 15), 30);
		Monster monster = Living().First(m => m.transform.position.z < 15);
		Health health = monster.GetComponent<Health>();
		Ammo pistol = assets.pistol.GetComponent<Ammo>();
		int money = Progress.data.money;

		// The tap aims one unit above the monster's root.
		Tap(monster.transform.position + Vector3.up);
		Until(() => health.health < health.maxHealth, 3);
		Transform skin = Find<PlayerAI.Turn>().transform;
		Vector3 toMonster = (monster.transform.position - skin.position).normalized;
		// A dot product above 0.95 means the turned skin faces the monster within about 18
		// degrees.
		Assert.True(Vector3.Dot(skin.forward, toMonster) > 0.95f);
		// One shot from the 6-round clip leaves 5; the clip then refills to 6 even though the
		// reserve is 0.
		Assert.Equal(5, pistol.currentAmmoInClip);
		Until(() => pistol.currentAmmoInClip == 6, 3);
		Assert.Equal(0, pistol.currentAmmo);
		// The bullet stack shows one image for each round in the clip.
		Assert.Equal(6, Find<BulletStack>().transform.GetComponentsInChildren<Image>().Length);

		Until(() => {
			// The test taps again only while the player is idle and the monster lives, so a tap
			// never lands in the middle of a shot.
			if (Find<PlayerAI.Idle>().enabled && health.IsAlive()) Tap(monster.transform.position + Vector3.up);
			return !health.IsAlive();
		}, 10);
		Assert.NotNull(Find<Coin>());
		Until(() => Find<Coin>() == null, 2);
		// Money rises by the monster's moneyDrop once its coin has been collected and has
		// disappeared.
		Assert.Equal(money + monster.moneyDrop, Progress.data.money);
		Until(() => Find<Text>(t => t.name == "Amount").text == Progress.moneyLevel.ToString(), 2);
		Until(() => monster.GetComponent<Corpse>() != null, 2);
		// Once the Corpse component is added, the Monster component is gone.
		Assert.Null(monster.GetComponent<Monster>());
	}

	[Fact]
	public void CriticalHitsShowTheirText()
	{
		LoadLevel();
		// A critical chance of 100 makes every hit critical.
		assets.pistol.GetComponent<Damage>().criticalHitChance = 100;
		var texts = new List<string>();
		EventManager.instance.AddListener<TextFadeUpEvent>(e => texts.Add(e.text));
		Until(() => Living().Any(m => m.transform.position.z < 15), 30);

		Tap(Living().First(m => m.transform.position.z < 15).transform.position + Vector3.up);
		Until(() => texts.Contains("Critical!"), 3);
	}

	[Fact]
	public void EachBulletOfAShotSpreadsAroundTheAimPoint()
	{
		LoadArena();
		Weapon pistol = assets.pistol.GetComponent<Weapon>();
		// With kickback off the aim stays put; a spread of 2 and 10 super bullets make one shot
		// fire 10 bullets.
		pistol.useKickback = false;
		pistol.spread = 2;
		pistol.superBullets = 10;
		Monster monster = Stand(assets.zombie, new Vector3(0, 0, 20));
		Host.Step();

		Tap(monster.transform.position + Vector3.up);
		Until(() => Find<Bullets>() != null, 3);
		Transform shooter = Find<PlayerAI.Shoot>().transform;
		Vector3 aim = Find<PlayerAI.Turn>().bulletPosition;
		// The allowed radius is GetSpread at the distance from shooter to aim point, plus 0.01 for
		// float error.
		float spread = pistol.GetSpread(Vector3.Distance(shooter.position, aim));
		Bullets[] bullets = Object.FindObjectsOfType<Bullets>();
		Assert.Equal(pistol.superBullets, bullets.Length);
		Assert.All(bullets, b => Assert.InRange(Vector3.Distance(b.target, aim), 0, spread + 0.01f));
	}

	[Fact]
	public void AClipReloadsFromItsAmmoAndInfiniteAmmoNeverRunsOut()
	{
		// Only the assets are registered, with no scene loaded; InitWeapon fills the clips, giving
		// 10 rounds for the rifle and 6 for the pistol.
		LevelAssets a = LevelScene.Register();
		Ammo rifle = a.rifle.GetComponent<Ammo>(), pistol = a.pistol.GetComponent<Ammo>();
		a.rifle.GetComponent<Weapon>().InitWeapon();
		a.pistol.GetComponent<Weapon>().InitWeapon();
		Assert.Equal(10, rifle.currentAmmoInClip);
		Assert.Equal(6, pistol.currentAmmoInClip);

		for (int i = 0; i < 10; i++) rifle.Shoot();
		Assert.False(rifle.IsFullBarrel());
		// A reload refills the emptied rifle clip to all 10.
		rifle.Reload();
		Assert.Equal(10, rifle.currentAmmoInClip);
		for (int i = 0; i < 10; i++) rifle.Shoot();
		rifle.currentAmmo = 4;
		// InitWeapon runs on another thread with a 2 s limit, so a reload loop that never ends
		// fails the test instead of hanging it; with 4 in reserve, the clip takes all 4.
		Assert.True(System.Threading.Tasks.Task.Run(a.rifle.GetComponent<Weapon>().InitWeapon).Wait(2000), "the reload never ends");
		Assert.Equal(4, rifle.currentAmmoInClip);
		Assert.False(rifle.NeedReload());
		rifle.currentAmmo = 0;
		// With no reserve and rounds still in the clip, the rifle neither needs nor can reload.
		Assert.False(rifle.CanRealod());

		// After 100 pistol shots, reloading whenever the barrel is not full, the reserve is still
		// 0 but reloading stays possible: the pistol's ammo is infinite.
		for (int i = 0; i < 100; i++) {
			if (!pistol.IsFullBarrel()) pistol.Reload();
			pistol.Shoot();
		}
		Assert.True(pistol.CanRealod());
		Assert.Equal(0, pistol.currentAmmo);
	}

	/// <summary>Kills every monster as soon as it appears.</summary>
	static void KillAll()
	{
		foreach (Monster m in Living()) m.GetComponent<Health>().Kill();
	}

	[Fact]
	public void VictoryWaitsForWavesMonstersCoinsAndPresentsUnlockedItemsThenPaysTheBonusOnceAndSaves()
	{
		LoadLevel();
		bool? victory = null;
		// A null value means no LevelCompletedEvent has arrived yet.
		EventManager.instance.AddListener<LevelCompletedEvent>(e => victory = e.victory);
		int drops = 0;
		EventManager.instance.AddListener<MonsterKilledEvent>(e => { if (e.state == MonsterKilledState.Dying) drops++; });

		Until(() => {
			// Wave 1 is killed as it spawns; the loop ends once two started monsters of the next
			// wave are alive and spawning is over.
			if (Find<SpawningManager>().currentWave == 1) KillAll();
			return Living().Length == 2 && !MonsterSpawner.SpawnInProgress();
		}, 30);
		// While monsters stay alive for 5 s, victory does not come.
		Host.Run(5);
		Assert.Null(victory);
		KillAll();
		Host.Step();
		// A coin still lying on the field keeps victory back.
		Assert.NotNull(Find<Coin>());
		Assert.Null(victory);
		Until(() => Find<ItemPresent>() != null, 5);
		// levelReached is raised to 2 when the item present shows, before victory fires.
		Assert.Equal(2, Progress.data.levelReached);
		Assert.Null(victory);
		Assert.Equal(assets.rifle.GetComponent<ItemUI>().icon, Find<ItemPresent>().transform.FindChild("Icon").GetComponent<Image>().sprite);

		var presented = new List<string>();
		// Each ItemInfoMenu is closed as it appears; victory must not fire while one is still
		// open.
		Until(() => {
			ItemInfoMenu info = Find<ItemInfoMenu>();
			if (info != null) {
				Assert.Null(victory);
				presented.Add(info.itemName.text);
				info.closeBtn.onClick.Invoke();
			}
			return victory != null;
		}, 10);
		Assert.Equal(new[] { "Rifle", "Firebomb", "Ice bomb" }, presented);
		Assert.True(victory);
		Host.Run(2);
		// Six drops with the bonus added once: 20 × 3 + 40 × 3 + 100 = 280, still true 2 s after
		// victory, so the bonus is not paid twice.
		Assert.Equal(20 * 3 + 40 * 3 + 100, Progress.data.money);
		Assert.Equal(6, drops);
		Assert.True(Find<LevelCompleted>().winner.gameObject.activeSelf);
		Assert.Equal(Progress.moneyLevel.ToString(), Find<LevelCompleted>().money.text);
		// Serializer.Load reads the saved file, so the new levelReached was written to disk.
		Assert.Equal(2, Serializer.Load().levelReached);
		Assert.Contains(Analytics.events, e => e.Key == "LevelVictory");
		Assert.Equal("Winner", assets.mixer.snapshot.name);

		Find<LevelCompleted>().closeBtn.onClick.Invoke();
		Host.Step();
		Assert.Equal(MapScene.Name, Host.loadedScene);
	}

	[Fact]
	public void DefeatShowsThePotionScreenWhoseCountdownLeadsToTheLevelMenu()
	{
		LoadLevel();
		// 1000 damage kills the player outright.
		Find<Player>().GetComponent<Health>().ApplyDamage(1000, Health.DamageFrom.Bullets);
		Host.Step();
		PotionScreen potions = Find<PotionScreen>();
		Assert.True(potions.gameObject.activeSelf);
		Assert.True(PauseGame.IsPaused());
		Vector3 cameraAt = Camera.main.transform.position;
		// A shake raised while the potion screen pauses the game must leave the camera in place.
		EventManager.instance.RaiseEvent(new ScreenShakeEvent());
		Host.Step();
		Assert.Equal(cameraAt, Camera.main.transform.position);
		Assert.Contains(Analytics.events, e => e.Key == "LevelDefeat");
		Assert.Equal("Loser", assets.mixer.snapshot.name);

		// The potion screen's countdown replaces it with the losing LevelCompleted within 5 s.
		Until(() => Find<LevelCompleted>() != null, 5);
		Assert.False(potions.gameObject.activeSelf);
		Assert.True(Find<LevelCompleted>().loser.gameObject.activeSelf);
	}

	[Fact]
	public void ResurrectDrinksAPotionOrOpensThePotionShopWhenThereIsNone()
	{
		LoadLevel();
		Health player = Find<Player>().GetComponent<Health>();
		// Damage equal to the remaining health is enough to kill.
		player.ApplyDamage(player.health, Health.DamageFrom.Bullets);
		Host.Step();
		Find<Button>(b => b.name == "Resurrect").onClick.Invoke();
		Host.Step();
		// Resurrecting drinks the only potion, restores full health, unpauses the game and leaves
		// the level unfinished.
		Assert.Equal(player.maxHealth, player.health);
		Assert.Equal(0, assets.potion.GetComponent<Ammo>().currentAmmo);
		Assert.False(Find<VictoryManager>().sceneCompleted);
		Assert.False(PauseGame.IsPaused());

		// On a second death with no potion left, Resurrect opens the potion shop instead.
		player.ApplyDamage(player.health, Health.DamageFrom.Bullets);
		Host.Step();
		Find<Button>(b => b.name == "Resurrect").onClick.Invoke();
		Menu shop = Find<Menu>(m => m.name == "PotionShop");
		Assert.Equal("3", shop.GetComponentInChildren<IAPItem>().amount.text);
		Assert.False(player.IsAlive());
		// Buying in the test host's store fails; closing the failure menu keeps the game paused.
		shop.GetComponentInChildren<IAPItem>().buyButton.onClick.Invoke();
		Find<Menu>(m => m.name == "IAPFailed").closeBtn.onClick.Invoke();
		Assert.True(PauseGame.IsPaused());
		// Closing the shop without buying ends the level and removes the shop.
		shop.closeBtn.onClick.Invoke();
		Assert.NotNull(Find<LevelCompleted>());
		Assert.Null(Find<Menu>(m => m.name == "PotionShop"));
	}
}
