/*
 * Exercises combat through the stubbed engine. Each test loads the arena through the shared
 * GameTest base and adjusts saved progress or asset values where the case needs it. It then
 * advances time with Host.Step, Host.Run or Until and checks the resulting state of items,
 * monsters, towers and gifts. Buttons are pressed by invoking their onClick events, and explosives
 * are dragged by calling the drag handlers with screen positions. Several tests set
 * Progress.data.levelReached to 2 before LoadArena, because at default progress the rifle and
 * every tower are still locked.
 */
using System.Collections.Generic;
using System.Linq;
using HUD;
using Menus;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The items bar and weapons, explosives, towers and gifts.</summary>
public class CombatTests : GameTest
{
	/// <summary>
	/// Finds an item bar by its object name, such as "Weapons" or "Potions".
	/// </summary>
	static ItemBar Bar(string name) { return Find<ItemBar>(b => b.name == name); }

	/// <summary>
	/// A slot's state (locked, selected, out of ammo) shows only as the tint of its Image, so tests
	/// compare it with the bar's colour fields.
	/// </summary>
	static Color ColorOf(Button slot) { return slot.GetComponent<Image>().color; }

	[Fact]
	public void TheItemsBarShowsLockedItemsWithTheirUnlockLevelAndAPotionHeals()
	{
		// At default progress the rifle slot is shown but locked: it is tinted lockedItemColor and
		// has a child image whose name starts with "Bullet".
		LoadArena();
		ItemBar weapons = Bar("Weapons");
		Button pistol = weapons.slots[0], rifle = weapons.slots[1];
		Assert.True(pistol.gameObject.activeSelf && rifle.gameObject.activeSelf);
		Assert.Equal(weapons.lockedItemColor, ColorOf(rifle));
		Assert.Contains(rifle.GetComponentsInChildren<Image>(), i => i.name.StartsWith("Bullet"));

		// Pressing a locked slot opens the item info menu instead of arming the weapon, so the
		// pistol is still armed once the menu is closed.
		rifle.onClick.Invoke();
		ItemInfoMenu info = Find<ItemInfoMenu>();
		Assert.Equal("Rifle", info.itemName.text);
		Assert.Equal("2", info.unlockedLevel.text);
		info.closeBtn.onClick.Invoke();
		Assert.Equal(assets.pistol.GetComponent<Weapon>(), Find<Arsenal>().weapon);

		Health player = Find<Player>().GetComponent<Health>();
		// Health is lowered first so the potion's heal back to maxHealth is visible, and using it
		// leaves the potion's ammo at 0.
		player.health = 20;
		Bar("Potions").slots[0].onClick.Invoke();
		Assert.Equal(player.maxHealth, player.health);
		Assert.Equal(0, assets.potion.GetComponent<Ammo>().currentAmmo);
		// The count label is read after one frame, by which point it shows "0".
		Host.Step();
		Assert.Equal("0", Bar("Potions").slots[0].GetComponentInChildren<Text>().text);

		// Raising episodeReached to 2, with levelReached left at its default, is enough for the
		// rifle's ItemProgress to stop reporting it locked.
		Progress.data.episodeReached = 2;
		Assert.False(assets.rifle.GetComponent<ItemProgress>().IsLocked());
	}

	[Fact]
	public void SelectingAWeaponArmsItAndAnEmptyOneFallsBackToTheFirst()
	{
		// levelReached 2 is set before the scene loads so the rifle slot is unlocked and can be
		// selected.
		Progress.data.levelReached = 2;
		LoadArena();
		ItemBar weapons = Bar("Weapons");
		Arsenal arsenal = Find<Arsenal>();
		Color pistolColor = ColorOf(weapons.slots[0]);

		// Selecting slot 1 arms the rifle and moves the selectedItem tint from slot 0 to slot 1.
		weapons.slots[1].onClick.Invoke();
		Assert.Equal(assets.rifle.GetComponent<Weapon>(), arsenal.weapon);
		Assert.Equal(weapons.selectedItem, ColorOf(weapons.slots[1]));
		Assert.NotEqual(weapons.selectedItem, ColorOf(weapons.slots[0]));

		// Emptying the rifle makes the arsenal fall back to the pistol within two frames, and the
		// rifle slot then takes the emptyAmmo tint.
		assets.rifle.GetComponent<Ammo>().currentAmmo = 0;
		Host.Step();
		Host.Step();
		Assert.Equal(assets.pistol.GetComponent<Weapon>(), arsenal.weapon);
		Assert.Equal(weapons.selectedItem, ColorOf(weapons.slots[0]));
		Assert.Equal(weapons.emptyAmmo, ColorOf(weapons.slots[1]));
	}

	/// <summary>
	/// Simulates a drag from the button to the screen point of a world position, calling begin,
	/// drag and end in the event system's order. The start is the button's transform position,
	/// taken as a screen point.
	/// </summary>
	static void Drag(ExplosiveButton button, Vector3 world)
	{
		Vector2 from = button.transform.position, to = Camera.main.WorldToScreenPoint(world);
		button.OnBeginDrag(new PointerEventData { position = from });
		button.OnDrag(new PointerEventData { position = to });
		button.OnEndDrag(new PointerEventData { position = to });
	}

	[Fact]
	public void AnExplosiveDraggedOntoTheFieldIsThrownByARoosterAndExplodes()
	{
		LoadArena();
		// The target zombie starts at 200 health, so any blast damage shows as a drop below 200.
		Monster target = Stand(assets.zombie, new Vector3(-5, 0, 20), 200);
		Ammo grenades = assets.grenade.GetComponent<Ammo>();
		var events = new List<GameEvent>();
		// Shake and flash events go into one list, and a single explosion is expected to raise two
		// of them in total.
		EventManager.instance.AddListener<ScreenShakeEvent>(e => events.Add(e));
		EventManager.instance.AddListener<ScreenFlashEvent>(e => events.Add(e));
		Host.Step();

		// Dropping on the field spends a grenade at once, taking the count from 2 to 1, and a
		// rooster appears by the next frame.
		Drag(Find<ExplosiveButton>(), target.transform.position);
		Assert.Equal(1, grenades.currentAmmo);
		Host.Step();
		AIRooster rooster = Find<AIRooster>();
		Assert.NotNull(rooster);

		// Waits, with a limit of 20, for the grenade in flight: an Explosive with a MoveParabolic
		// above height 0.5.
		Until(() => Find<Explosive>(e => e.GetComponent<MoveParabolic>() && e.transform.position.y > 0.5f) != null, 20);
		Until(() => target.GetComponent<Health>().health < 200, 3);
		Assert.Equal(2, events.Count);
		// After its throw the rooster is destroyed, and Object's == then treats the destroyed
		// object as null.
		Until(() => rooster == null, 20);
	}

	[Fact]
	public void AnExplosiveDroppedBackOnItsButtonOrALockedOneIsNotThrown()
	{
		LoadArena();
		ExplosiveButton button = Find<ExplosiveButton>();
		Vector2 onButton = button.transform.position;
		// Ending the drag over the button itself cancels the throw, so the grenade count stays at
		// 2.
		button.OnBeginDrag(new PointerEventData { position = onButton });
		button.OnEndDrag(new PointerEventData { position = onButton });

		Assert.Equal(2, assets.grenade.GetComponent<Ammo>().currentAmmo);
		// The sparkbomb button is picked by its explosive's Item. It is locked at default
		// progress, so dragging it to the field must spawn no rooster.
		Drag(Find<ExplosiveButton>(b => b.explosive.GetComponent<Item>() == assets.sparkbomb), new Vector3(-5, 0, 20));
		Host.Step();
		Assert.Null(Find<AIRooster>());
	}

	[Fact]
	public void ExplosionDamageFallsWithDistanceAndHonoursInstantKillAndMonstersOnly()
	{
		LoadArena();
		Damage damage = assets.grenade.GetComponent<Damage>();
		// Damage is fixed at 80 so the falloff factor can be read straight from the health lost.
		damage.minDamage = damage.maxDamage = 80;
		// Against the blast at x = -11, the near zombie stands 1 unit away and loses 80 × 0.75 =
		// 60. The far one, 4 units away, loses nothing.
		Health near = Stand(assets.zombie, new Vector3(-10, 0, 20), 100).GetComponent<Health>();
		Health far = Stand(assets.zombie, new Vector3(-7, 0, 20), 100).GetComponent<Health>();
		Host.Step();

		// The blast gets its damage from damageRef, which is set right after Instantiate and
		// before the frame in which it applies.
		Object.Instantiate(assets.explosion, new Vector3(-11, 0, 20), Quaternion.identity).damageRef = damage;
		Host.Step();
		Assert.Equal(100 - 80 * 0.75f, near.health, 1);
		Assert.Equal(100 - 80 * 0.0f, far.health, 1);

		Health player = Find<Player>().GetComponent<Health>();
		// A second blast with radius 30 kills both zombies outright through instantKill, while
		// monstersOnly leaves the player at full health.
		Explosion kill = Object.Instantiate(assets.explosion, new Vector3(-8, 0, 18), Quaternion.identity);
		kill.GetComponent<SphereCollider>().radius = 30;
		kill.instantKill = kill.monstersOnly = true;
		kill.damageRef = damage;
		Host.Step();
		Assert.False(near.IsAlive() || far.IsAlive());
		Assert.Equal(player.maxHealth, player.health);
	}

	/// <summary>
	/// Spawns an explosive item at a point and aims its Explosive at that same point, as a drop
	/// with no rooster throw.
	/// </summary>
	static void Throw(Item explosive, Vector3 at)
	{
		Object.Instantiate(explosive, at, Quaternion.identity).GetComponent<Explosive>().target = at;
	}

	[Fact]
	public void GroundEffectsBurnFreezeAndSparkMonstersAndIceRemovesFlames()
	{
		LoadArena();
		// At 1000 health the zombie outlives every effect, so damage over time can be measured.
		Monster monster = Stand(assets.zombie, new Vector3(-5, 0, 20), 1000);
		Renderer body = monster.GetComponentInChildren<Renderer>();
		Host.Step();

		Throw(assets.firebomb, monster.transform.position);
		Until(() => monster.GetComponentInChildren<Flames>() != null, 2);
		Host.Step();
		// Burning switches the body's shader to "Burning", and one second of fire removes 58 to 62
		// health, about 60 per second.
		Assert.Equal("Burning", body.material.shader.name);
		float health = monster.GetComponent<Health>().health;
		Host.Run(1);
		Assert.InRange(health - monster.GetComponent<Health>().health, 58, 62);

		// An icebomb on the burning monster removes its Flames and switches the shader to
		// Custom/UnlitRimLight. It also disables the Animator, which is enabled again within a
		// limit of 3.
		Throw(assets.icebomb, monster.transform.position);
		Until(() => monster.GetComponentInChildren<Frozen>() != null, 2);
		Host.Step();
		Assert.Null(monster.GetComponentInChildren<Flames>());
		Assert.Equal("Custom/UnlitRimLight", body.material.shader.name);
		Assert.False(monster.GetComponent<Animator>().enabled);
		Until(() => monster.GetComponent<Animator>().enabled, 3);

		// Sparks then drain between 15 and 35 health over half a second.
		Throw(assets.sparkbomb, monster.transform.position);
		Until(() => monster.GetComponentInChildren<ElSparks>() != null, 2);
		Host.Step();
		health = monster.GetComponent<Health>().health;
		Host.Run(0.5f);
		Assert.InRange(health - monster.GetComponent<Health>().health, 15, 35);
	}

	[Fact]
	public void TheThirdLevelsRainStopsFlames()
	{
		// On level 3 the firebomb still does damage, but two seconds later neither FlamesEnviro
		// nor the monster's Flames remain.
		LoadArena(level: 3);
		Monster monster = Stand(assets.zombie, new Vector3(-5, 0, 20), 1000);
		Host.Step();
		Throw(assets.firebomb, monster.transform.position);
		Host.Run(2);
		Assert.True(monster.GetComponent<Health>().health < 1000);
		Assert.Null(Find<FlamesEnviro>());
		Assert.Null(monster.GetComponentInChildren<Flames>());
	}

	[Fact]
	public void ATowerMilestoneBuildsTheChosenTowerWhichShootsMonstersInRange()
	{
		// With towers unlocked, the milestone's TowerCreator is placed under the canvas's
		// HealthbarParent.
		Progress.data.levelReached = 2;
		LoadArena();
		Host.Step();
		TowerCreator creator = Find<TowerCreator>();
		Assert.Equal(Find<Canvas>().transform.FindChild("HealthbarParent"), creator.transform.parent);

		// Choosing the first tower slot removes both the milestone and the creator and builds an
		// AITower at (5, 0, 10).
		creator.slotParent.GetComponentsInChildren<Button>()[0].onClick.Invoke();
		Host.Step();
		Assert.Null(Find<TowerMilestone>());
		Assert.Null(Find<TowerCreator>());
		AITower tower = Find<AITower>();
		Assert.Equal(new Vector3(5, 0, 10), tower.transform.position);

		// A zombie 1 unit across and 4 ahead, about 4.1 units from the tower, is shot within the
		// limit and becomes the tower's target.
		Monster monster = Stand(assets.zombie, new Vector3(6, 0, 14), 1000);
		Until(() => monster.GetComponent<Health>().health < 1000, 5);
		Assert.Equal(monster, tower.target);

		// A second tower, with animLength 0 on its Shoot state and a monster 2 units away, is
		// expected to be in its Idle state after two seconds.
		AITower instant = Object.Instantiate(assets.towers.items[0], new Vector3(40, 0, 60), Quaternion.identity).GetComponent<AITower>();
		instant.GetComponent<Tower.Shoot>().animLength = 0;
		Stand(assets.zombie, new Vector3(40, 0, 62), 1000);
		Host.Run(2);
		Assert.IsType<Tower.Idle>(StateOf(instant));
	}

	[Fact]
	public void NoTowerIsOfferedWhileAllAreLocked()
	{
		// At default progress every tower is locked, so after the first frame there is neither a
		// milestone nor a creator.
		LoadArena();
		Host.Step();
		Assert.Null(Find<TowerMilestone>());
		Assert.Null(Find<TowerCreator>());
	}

	[Fact]
	public void CatapultMageAndPuncherAttackMonstersEnteringTheirRange()
	{
		Progress.data.levelReached = 2;
		LoadArena();
		var healths = new List<Health>();
		// Towers from index 1 on are placed 20 units apart, at x = 0, 20, 40 and so on, and run
		// for a second. A zombie is then placed 2 units ahead of each.
		for (int i = 1; i < assets.towers.items.Length; i++) Object.Instantiate(assets.towers.items[i], new Vector3(-20 + 20 * i, 0, 60), Quaternion.identity);
		Host.Run(1);
		for (int i = 1; i < assets.towers.items.Length; i++) healths.Add(Stand(assets.zombie, new Vector3(-20 + 20 * i, 0, 62), 1000).GetComponent<Health>());
		Until(() => healths.All(h => h.health < 1000), 5);
		// Once every zombie has been hit, a LineRenderer is expected to exist, coming from at
		// least one of these towers.
		Assert.NotNull(Find<LineRenderer>());
	}

	[Fact]
	public void ATowerTurnsToAnotherMonsterWhenItsTargetLeavesRange()
	{
		Progress.data.levelReached = 2;
		LoadArena();
		AITower tower = Object.Instantiate(assets.towers.items[0], new Vector3(0, 0, 60), Quaternion.identity).GetComponent<AITower>();
		// The first zombie arrives a second before the second, and the tower keeps it as target
		// even after the other one comes into range.
		Monster first = Stand(assets.zombie, new Vector3(0, 0, 63), 1000);
		Host.Run(1);
		Monster second = Stand(assets.zombie, new Vector3(2, 0, 62), 1000);
		Host.Run(1);
		Assert.Equal(first, tower.target);

		// Moving the first zombie to z = 90 takes it out of range, and the tower is expected to
		// switch to the second and damage it.
		first.transform.position = new Vector3(0, 0, 90);
		Until(() => tower.target == second, 3);
		Until(() => second.GetComponent<Health>().health < 1000, 3);
	}

	[Fact]
	public void GiftsDropAtRandomTimesInsideAPathsRangeZone()
	{
		// With keepGifts set, the first gift is awaited with a limit of 16.
		LoadArena(keepGifts: true);
		Until(() => Find<Gift>() != null, 16);
		Gift gift = Find<Gift>();
		// At default progress the ammo gift is not available, as the last test shows, so the first
		// gift cannot be a GiftAmmo.
		Assert.IsNotType<GiftAmmo>(gift);
		float progress;
		// The nearest path is found by distance. The gift must lie within 1.01 units of it, at a
		// progress inside its range zone with 0.05 slack at each end.
		Path path = Object.FindObjectsOfType<Path>().OrderBy(p => p.GetDistanceToPath(gift.transform.position, out progress)).First();
		Assert.True(path.GetDistanceToPath(gift.transform.position, out progress) <= 1.01f);
		Assert.InRange(progress, path.rangeZoneStart - 0.05f, path.rangeZoneEnd + 0.05f);
		// A second gift is expected within the same limit.
		Until(() => Object.FindObjectsOfType<Gift>().Length == 2, 16);
	}

	[Fact]
	public void ATapOpensAGiftOfGoldAmmoOrHealth()
	{
		Progress.data.levelReached = 2;
		LoadArena();
		// One gift of each kind: gold at index 0, ammo at index 1 and medpack at index 2, placed 4
		// units apart.
		Gift gold = Object.Instantiate(assets.gifts[0], new Vector3(-4, 0, 12), Quaternion.identity);
		Gift ammo = Object.Instantiate(assets.gifts[1], new Vector3(0, 0, 12), Quaternion.identity);
		Gift medpack = Object.Instantiate(assets.gifts[2], new Vector3(4, 0, 12), Quaternion.identity);
		Health player = Find<Player>().GetComponent<Health>();
		// Player health is dropped to 10, so the medpack's heal is seen as health reaching 60.
		player.health = 10;
		Host.Step();

		// Gold adds 20 money. The ammo gift puts the rifle at 40 at once and shows a "+10" effect.
		// All three gifts are gone afterwards.
		Tap(gold.transform.position);
		Until(() => Progress.data.money == 20, 2);
		Tap(ammo.transform.position);
		Assert.Equal(40, assets.rifle.GetComponent<Ammo>().currentAmmo);
		Assert.Equal("+10", Find<RectTransform>(r => r.name.StartsWith("GiftAmmoEffect")).GetComponentInChildren<Text>().text);
		Tap(medpack.transform.position);
		Until(() => player.health == 60, 2);
		Until(() => gold == null && ammo == null && medpack == null, 2);
	}

	[Fact]
	public void AnAmmoGiftIsOnlyForAnUnlockedWeaponWithLimitedAmmo()
	{
		// Works on the registered level assets directly, with no arena loaded.
		LevelAssets a = LevelScene.Register();
		GiftAmmo gift = (GiftAmmo)a.gifts[1];
		// The ammo gift's weapon is locked at default progress, so the gift is unavailable.
		// levelReached 2 makes it available, and pointing it at the pistol makes it unavailable
		// again.
		Assert.False(gift.IsAvailable());
		Progress.data.levelReached = 2;
		Assert.True(gift.IsAvailable());
		gift.item = a.pistol;
		Assert.False(gift.IsAvailable());
		// Setting the medpack gift's levelUnlocked to 2 makes it unavailable, even with
		// levelReached at 2.
		a.gifts[2].GetComponent<ItemProgress>().levelUnlocked = 2;
		Assert.False(a.gifts[2].IsAvailable());
	}
}
