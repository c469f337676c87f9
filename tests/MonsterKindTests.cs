using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 4: each monster kind runs its states, with animator data holding the events its scripts mark.</summary>
public class MonsterKindTests : GameTest
{
	public MonsterKindTests() { LoadArena(); }

	/// <summary>Animator data with a walk state (root motion) and a death that ends with the Dead event.</summary>
	static RuntimeAnimatorController Walker(float speed = 4f)
	{
		var c = new RuntimeAnimatorController { name = "Walker" };
		c.AddState("Walk", "GoToWalk", 1f, loop: true, rootSpeed: speed, speedParameter: "WalkSpeed");
		c.AddState("Dead", "GoToDead", 1f).Event(1f, "Dead");
		c.AddState("Attack", "GoToAttack", 1f, loop: true).Event(0.5f, "OnAttack");
		return c;
	}

	Monster Kind<T>(RuntimeAnimatorController c, float health = 30) where T : Component
	{
		return assets.MakeMonster(typeof(T).Name, typeof(T), c, health, 10, 10);
	}

	static MonsterGroup Group(Monster m, int count)
	{
		return new MonsterGroup { monsters = new[] { new MonsterType { entity = m, count = count } }, monsterSpawnInterval = 0.1f };
	}

	static int Count(Monster prefab) { return Object.FindObjectsOfType<Monster>().Count(m => m.name.StartsWith(prefab.name)); }

	static Health PlayerHealth() { return Find<Player>().GetComponent<Health>(); }

	[Fact]
	public void AShooterStopsInTheRangeZoneShootsThePlayerAndMovesOn()
	{
		RuntimeAnimatorController c = Walker();
		c.AddState("Shoot", "GoToShoot", 0.6f, loop: true).Event(0.3f, "ShotHit").Event(0.6f, "ShotCompleted");
		Monster prefab = Kind<AIShooter>(c);
		var shoot = prefab.GetComponent<Shooter.Shoot>();
		shoot.minShots = shoot.maxShots = 2;
		shoot.rifleFireEffect.parent = Build.Child(prefab.gameObject, "Muzzle", new Vector3(0, 1, 1)).transform;
		shoot.rifleFireEffect.effect = assets.pistol.GetComponent<Weapon>().visual.shootFireEffect.gameObject;
		shoot.bullets = Build.Add<BulletsNPC>(Build.Prefab("NpcBullets"));
		shoot.bullets.speed = 0.5f;
		Monster shooter = Spawn(prefab, "LeftPath", 0f);
		PathWalker walker = shooter.GetComponent<PathWalker>();

		Until(() => StateOf(shooter) is Shooter.Shoot, 20);
		float stop = walker.progress;
		Assert.InRange(stop, walker.path.rangeZoneStart, walker.path.rangeZoneEnd + 0.01f);
		Until(() => PlayerHealth().health < PlayerHealth().maxHealth, 5);
		Assert.Equal(PlayerHealth().maxHealth - shooter.damage, PlayerHealth().health);
		Until(() => StateOf(shooter) is Ranger.Walk && walker.progress > stop, 5);
	}

	[Fact]
	public void AKamikazeExplodesInTheMeleeZoneAndRunsWhenHit()
	{
		RuntimeAnimatorController c = Walker();
		c.AddState("Run", "GoToRun", 1f, loop: true, rootSpeed: 6f);
		c.AddState("Rest", "GoToRest", 1f, loop: true);
		Monster prefab = Kind<AIKamikaze>(c);
		Damage damage = prefab.gameObject.AddComponent<Damage>();
		damage.minDamage = damage.maxDamage = 40;
		damage.criticalHitChance = 0;
		assets.explosion.GetComponent<SphereCollider>().radius = 10f;
		prefab.GetComponent<AIKamikaze>().explosion.effect = assets.explosion.gameObject;
		prefab.GetComponent<AIKamikaze>().explosion.parent = prefab.transform;

		Monster runner = Spawn(prefab, "RightPath", 0.2f);
		Host.Step();
		runner.gameObject.BroadcastMessage("OnActorHit");
		Assert.IsType<Kamikaze.Run>(StateOf(runner));

		Monster kamikaze = Spawn(prefab, "LeftPath", 0.75f);
		Until(() => !kamikaze.GetComponent<Health>().IsAlive(), 10);
		Host.Step();
		Assert.NotNull(Find<Explosion>());
		Assert.True(PlayerHealth().health < PlayerHealth().maxHealth);
	}

	[Fact]
	public void ARusherHitRushesAllTroopers()
	{
		RuntimeAnimatorController c = Walker();
		c.AddState("Rush", "GoToRush", 1f, loop: true, rootSpeed: 6f).Event(0.2f, "OnRush");
		Monster rusher = Spawn(Kind<AIRusher>(c), "LeftPath", 0.1f);
		Monster trooper = Spawn(assets.zombie, "RightPath", 0.1f);
		trooper.gameObject.AddComponent<Trooper>();
		Host.Step();

		rusher.gameObject.BroadcastMessage("OnActorHit");
		Assert.IsType<Rusher.Rush>(StateOf(rusher));
		Until(() => trooper.GetComponent<Animator>().GetFloat("WalkSpeed") == 2f, 3);
	}

	[Fact]
	public void ADoctorHealsTheMonstersInItsRange()
	{
		RuntimeAnimatorController c = Walker();
		c.AddState("Heal", "GoToRangeAction", 1f).Event(1f, "OnHealCompleted");
		Monster prefab = Kind<AIDoctor>(c);
		var heal = prefab.GetComponent<Doctor.Heal>();
		heal.healRange = prefab.gameObject.AddComponent<SphereCollider>();
		heal.healRange.radius = 50f;
		heal.healRange.isTrigger = true;
		GameObject effect = Build.Prefab("HealEffect", typeof(Renderer), typeof(AnimatedTexture));
		effect.GetComponent<Renderer>().material = new Material(new Shader { name = "Effect" });
		effect.GetComponent<AnimatedTexture>().loop = false;
		heal.healEffect = heal.monsterHealEffect = effect.GetComponent<AnimatedTexture>();
		var texts = new List<string>();
		EventManager.instance.AddListener<TextFadeUpEvent>(e => texts.Add(e.text));

		Monster doctor = Spawn(prefab, "LeftPath", 0.2f);
		Monster patient = Stand(assets.zombie, new Vector3(-3, 0, 15), 100);
		Host.Step();
		patient.GetComponent<Health>().health = 40;

		Until(() => patient.GetComponent<Health>().health == 70, 20);
		Assert.Contains("+30", texts);
		Assert.NotNull(patient.GetComponentInChildren<AnimatedTexture>());
		Until(() => StateOf(doctor) is Ranger.Walk, 2);
	}

	[Fact]
	public void ASpawnerSpawnsItsGroupWhereItDies()
	{
		RuntimeAnimatorController c = Walker();
		c.states.First(s => s.name == "Dead").events.Insert(0, new KeyValuePair<float, string>(0.1f, "OnSpawn"));
		Monster prefab = Kind<AISpawner>(c);
		prefab.GetComponent<Spawner.Spawn>().group = Group(assets.zombie, 2);
		Monster spawner = Spawn(prefab, "LeftPath", 0.3f);
		Host.Run(1);

		spawner.GetComponent<Health>().Kill();
		Until(() => Count(assets.zombie) == 2, 2);
		Assert.All(Object.FindObjectsOfType<Monster>().Where(m => m.name.StartsWith("Zombie")),
			m => Assert.True(Vector3.Distance(m.transform.position, spawner.transform.position) < 3));
	}

	[Fact]
	public void AGeneralSpawnsItsGroupAtARangePositionAndWalksOn()
	{
		RuntimeAnimatorController c = Walker();
		c.AddState("Spawn", "GoToSpawn", 1f).Event(0.3f, "OnSpawn");
		Monster prefab = Kind<AIGeneral>(c);
		prefab.GetComponent<Spawner.Spawn>().group = Group(assets.zombie, 1);
		Monster general = Spawn(prefab, "LeftPath", 0f);
		PathWalker walker = general.GetComponent<PathWalker>();

		Until(() => Count(assets.zombie) == 1, 20);
		Assert.InRange(walker.progress, walker.path.rangeZoneStart, walker.path.rangeZoneEnd + 0.01f);
		Until(() => StateOf(general) is Ranger.Walk, 2);
	}

	[Fact]
	public void NapoleonAwakesFromItsStatueAndSpawnsGroupsOnThePaths()
	{
		var c = new RuntimeAnimatorController { name = "Napoleon" };
		c.AddState("Idle", "GoToIdle", 1f, loop: true);
		c.AddState("Spawn", "GoToSpawn", 1f).Event(0.3f, "OnSpawn").Event(1f, "OnSpawnCompleted");
		Monster prefab = Kind<AINapoleon>(c, 500);
		prefab.GetComponent<Napoleon.Idle>().idleTimeMin = 1;
		prefab.GetComponent<Napoleon.Idle>().idleTimeMax = 2;
		prefab.GetComponent<Napoleon.Spawn>().groups = new[] { Group(assets.zombie, 1) };
		AwakeBoss awake = Build.Add<AwakeBoss>(Build.Prefab("AwakeBoss", typeof(Animator)));
		awake.GetComponent<Animator>().runtimeAnimatorController = Build.Effect(1f, "OnBossAwake", "OnEffectCompleted");
		prefab.GetComponent<AINapoleon>().awakeEffect = awake;
		GameObject statue = new GameObject("Statue");
		statue.tag = "NapoleonStatue";
		statue.transform.position = new Vector3(0, 0, 30);

		Monster napoleon = Object.Instantiate(prefab);
		Host.Step();
		Assert.False(napoleon.gameObject.activeSelf);
		Until(() => napoleon.gameObject.activeSelf, 2);
		Host.Step();
		Assert.True(statue == null);
		Assert.Equal(new Vector3(0, 0, 30), napoleon.transform.position);
		Assert.IsType<Napoleon.Idle>(StateOf(napoleon));
		Until(() => Count(assets.zombie) == 1, 5);
		Until(() => StateOf(napoleon) is Napoleon.Idle, 2);
	}

	[Fact]
	public void ATransitCostsMoneyInTheMeleeZoneAndDiesAtThePathEnd()
	{
		Progress.data.money = 500;
		Monster transit = Spawn(Kind<AITransit>(Walker()), "LeftPath", 0.8f);

		Until(() => Progress.data.money == 400, 10);
		Until(() => !transit.GetComponent<Health>().IsAlive(), 10);
		Assert.Equal(1f, transit.GetComponent<PathWalker>().progress);
	}

	[Fact]
	public void AMeleeActionMonsterThrowsItsStonesAndWalksOn()
	{
		RuntimeAnimatorController c = Walker();
		c.AddState("Action", "GoToAction", 1f).Event(0.3f, "OnActionEvent").Event(1f, "OnActionCompleted");
		Monster prefab = Kind<AIMeleeAction>(c);
		var action = prefab.GetComponent<MeleeAction.Action>();
		action.stoneTrans = Build.Child(prefab.gameObject, "Stone", new Vector3(1, 0, 0)).transform;
		action.stoneGroup = Group(assets.zombie, 1);
		Monster thrower = Spawn(prefab, "LeftPath", 0f);

		Until(() => StateOf(thrower) is MeleeAction.Action, 20);
		Until(() => Count(assets.zombie) == 1, 2);
		Until(() => StateOf(thrower) is MeleeAction.Walk, 2);
	}

	[Fact]
	public void APoserWalksPosesAndWalksOn()
	{
		RuntimeAnimatorController c = Walker(3f);
		c.AddState("Pose", "GoToPose", 1f).Event(1f, "OnPoseCompleted");
		GameObject prefab = Build.Prefab("Chicken", typeof(AIPoser), typeof(Rigidbody));
		prefab.GetComponent<Animator>().runtimeAnimatorController = c;
		prefab.GetComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		GameObject poser = Object.Instantiate(prefab);
		MonsterSpawner.SetupEntityOnPath(poser, Find<Path>(), Vector3.zero, 0f);

		Until(() => StateOf(poser.transform) is Poser.Pose, 20);
		float posed = poser.GetComponent<PathWalker>().progress;
		Until(() => StateOf(poser.transform) is Poser.Walk && poser.GetComponent<PathWalker>().progress > posed, 3);
	}
}
