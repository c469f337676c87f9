/*
 * Each test puts one monster kind into a loaded arena level and steps the host until that monster
 * reaches a named state, then checks the effect on its path walker, the player's health, money or
 * other monsters. Most tests spawn the monster on a named path at a starting progress; some stand
 * it at a fixed position. They then poll a condition with Until. Count and PlayerHealth are
 * helpers shared by the tests. Count matches monsters by name prefix, because Unity names an
 * instantiated copy after its prefab and adds a suffix.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each monster kind of the start's levels runs its states on the level's paths.</summary>
public class MonsterKindTests : GameTest
{
	/// <summary>
	/// Counts every live Monster whose name begins with the prefab's name, so it counts spawned
	/// copies of that prefab.
	/// </summary>
	static int Count(Monster prefab) { return Object.FindObjectsOfType<Monster>().Count(m => m.name.StartsWith(prefab.name)); }

	static Health PlayerHealth() { return Find<Player>().GetComponent<Health>(); }

	[Fact]
	public void AShooterStopsInTheRangeZoneShootsThePlayerAndMovesOn()
	{
		LoadArena();
		Monster shooter = Spawn(assets.shooter, "LeftPath", 0f);
		PathWalker walker = shooter.GetComponent<PathWalker>();

		// The shooter starts at progress 0 and walks until it enters Shoot. Where it stops must
		// lie inside the path's range zone, with 0.01 of slack allowed past the zone's end.
		Until(() => StateOf(shooter) is Shooter.Shoot, 20);
		float stop = walker.progress;
		Assert.InRange(stop, walker.path.rangeZoneStart, walker.path.rangeZoneEnd + 0.01f);
		Until(() => PlayerHealth().health < PlayerHealth().maxHealth, 5);
		// One shot takes exactly the shooter's damage off full health. For example, with maxHealth
		// 100 and damage 10 the player is left at 90.
		Assert.Equal(PlayerHealth().maxHealth - shooter.damage, PlayerHealth().health);
		// After shooting, the shooter goes back to the shared Ranger walk state and must move past
		// the progress where it stopped.
		Until(() => StateOf(shooter) is Ranger.Walk && walker.progress > stop, 5);
	}

	[Fact]
	public void AKamikazeExplodesInTheMeleeZoneAndRunsWhenHit()
	{
		LoadArena();
		Monster runner = Spawn(assets.kamikaze, "RightPath", 0.2f);
		Host.Step();
		// BroadcastMessage reaches every component with an OnActorHit method on the runner and its
		// children. The kamikaze must switch to Run at once.
		runner.gameObject.BroadcastMessage("OnActorHit");
		Assert.IsType<Kamikaze.Run>(StateOf(runner));

		// The second kamikaze starts at 0.75 of LeftPath and walks into the melee zone, where it
		// dies. One more step follows before the Explosion and the player's lost health are
		// checked.
		Monster kamikaze = Spawn(assets.kamikaze, "LeftPath", 0.75f);
		Until(() => !kamikaze.GetComponent<Health>().IsAlive(), 10);
		Host.Step();
		Assert.NotNull(Find<Explosion>());
		Assert.True(PlayerHealth().health < PlayerHealth().maxHealth);
	}

	[Fact]
	public void ARusherHitRushesAllTroopers()
	{
		LoadArena();
		Monster rusher = Spawn(assets.rusher, "LeftPath", 0.1f);
		// The trooper is a plain zombie on the other path, so the rush must reach monsters that
		// are not on the rusher's own path.
		Monster trooper = Spawn(assets.zombie, "RightPath", 0.1f);
		Host.Step();

		rusher.gameObject.BroadcastMessage("OnActorHit");
		Assert.IsType<Rusher.Rush>(StateOf(rusher));
		// Rushing shows up as the trooper animator's WalkSpeed parameter reaching exactly 2.
		Until(() => trooper.GetComponent<Animator>().GetFloat("WalkSpeed") == 2f, 3);
	}

	[Fact]
	public void ADoctorHealsTheMonstersInItsRange()
	{
		LoadArena();
		var texts = new System.Collections.Generic.List<string>();
		// Records the text of every TextFadeUpEvent, so the heal's floating number can be looked
		// for later.
		EventManager.instance.AddListener<TextFadeUpEvent>(e => texts.Add(e.text));

		Monster doctor = Spawn(assets.doctor, "LeftPath", 0.2f);
		// The patient stands at a fixed point with 100 health. The test expects this point to be
		// inside the doctor's range.
		Monster patient = Stand(assets.zombie, new Vector3(-3, 0, 15), 100);
		Host.Step();
		Tap(patient.transform.position + Vector3.up);
		Until(() => patient.GetComponent<Health>().health < 100, 2);
		Assert.Equal(40, doctor.GetComponent<Health>().health);
		// Setting the patient to 40 gives the heal a known start: one heal of 30 brings it to
		// exactly 70 and shows the text "+30".
		patient.GetComponent<Health>().health = 40;

		Until(() => patient.GetComponent<Health>().health == 70, 20);
		Assert.Contains("+30", texts);
		// A healed patient also carries an AnimatedTexture among its children, and the doctor then
		// goes back to walking.
		Assert.NotNull(patient.GetComponentInChildren<AnimatedTexture>());
		Until(() => StateOf(doctor) is Ranger.Walk, 2);
	}

	[Fact]
	public void ASpawnerSpawnsItsGroupWhereItDies()
	{
		LoadArena();
		Monster spawner = Spawn(assets.spawner, "LeftPath", 0.3f);
		// The spawner walks for one unit of host time before it is killed.
		Host.Run(1);

		spawner.GetComponent<Health>().Kill();
		// Killing the spawner must produce exactly two zombies, and each must be within 3 units of
		// where the spawner died.
		Until(() => Count(assets.zombie) == 2, 2);
		Assert.All(Object.FindObjectsOfType<Monster>().Where(m => m.name.StartsWith("Zombie")),
			m => Assert.True(Vector3.Distance(m.transform.position, spawner.transform.position) < 3));
	}

	[Fact]
	public void AGeneralSpawnsItsGroupAtARangePositionAndWalksOn()
	{
		LoadArena();
		Monster general = Spawn(assets.general, "LeftPath", 0f);
		PathWalker walker = general.GetComponent<PathWalker>();

		// The general starts at progress 0 and spawns a single zombie. At that moment its progress
		// must lie inside the range zone, after which it walks on.
		Until(() => Count(assets.zombie) == 1, 30);
		Assert.InRange(walker.progress, walker.path.rangeZoneStart, walker.path.rangeZoneEnd + 0.01f);
		Until(() => StateOf(general) is Ranger.Walk, 2);
	}

	[Fact]
	public void NapoleonAwakesFromTheThirdLevelsStatueAndSpawnsGroupsOnThePaths()
	{
		LoadArena(level: 3);
		GameObject statue = GameObject.FindWithTag("NapoleonStatue");
		Vector3 at = statue.transform.position;

		// The statue's position was taken first because the statue object is destroyed once
		// Napoleon wakes.
		Monster napoleon = Object.Instantiate(assets.napoleon);
		Host.Step();
		// After one step Napoleon is still inactive, and it must become active within the wait.
		Assert.False(napoleon.gameObject.activeSelf);
		Until(() => napoleon.gameObject.activeSelf, 2);
		Host.Step();
		// Unity's overloaded == reports a destroyed object as equal to null, and that is how the
		// statue's removal is checked here.
		Assert.True(statue == null);
		Assert.Equal(at, napoleon.transform.position);
		Assert.IsType<Napoleon.Idle>(StateOf(napoleon));
		// More than one Monster in the scene means Napoleon has spawned at least one group. After
		// that it must return to Idle.
		Until(() => Object.FindObjectsOfType<Monster>().Length > 1, 8);
		Until(() => StateOf(napoleon) is Napoleon.Idle, 2);
	}

	[Fact]
	public void ATransitCostsMoneyInTheMeleeZoneAndDiesAtThePathEnd()
	{
		LoadArena();
		// Starting from 500 money, the transit at 0.8 of the path takes 100 in the melee zone,
		// leaving 400. It then dies at progress exactly 1.
		Progress.data.money = 500;
		Monster transit = Spawn(assets.transit, "LeftPath", 0.8f);

		Until(() => Progress.data.money == 400, 10);
		Until(() => !transit.GetComponent<Health>().IsAlive(), 10);
		Assert.Equal(1f, transit.GetComponent<PathWalker>().progress);
	}

	[Fact]
	public void AMeleeActionMonsterThrowsItsStonesAndWalksOn()
	{
		LoadArena();
		Monster thrower = Spawn(assets.meleeAction, "LeftPath", 0f);

		Until(() => StateOf(thrower) is MeleeAction.Action, 30);
		// The action is observed by exactly one zombie appearing, and then the monster returns to
		// MeleeAction.Walk.
		Until(() => Count(assets.zombie) == 1, 2);
		Until(() => StateOf(thrower) is MeleeAction.Walk, 2);
	}

	[Fact]
	public void TheSecondLevelsChickenWalksItsYardPosesAndWalksOn()
	{
		LoadArena(level: 2);
		// The chicken is already in level 2 and is found by its AIPoser. StateOf is given its
		// transform rather than a Monster.
		GameObject poser = Find<AIPoser>().gameObject;

		Until(() => StateOf(poser.transform) is Poser.Pose, 20);
		float posed = poser.GetComponent<PathWalker>().progress;
		// The chicken must walk away from the progress where it posed, not just switch back to the
		// Walk state.
		Until(() => StateOf(poser.transform) is Poser.Walk && poser.GetComponent<PathWalker>().progress != posed, 3);
	}
}
