// Host-side assets and prefabs of a level, made in code as the Unity project would hold them (placeholder art).
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using HUD;
using static Build;

/// <summary>
/// Builds a level's assets in code, all in the constructor, and keeps each in a public field for
/// the scene builders. The constructor runs in a fixed order because later steps read fields that
/// earlier steps set. MakeMonster needs killer, coin and healthbar. MakeExplosive needs explosion.
/// The tower and shooter setups need grenade and pistol. The spawning monsters need zombie and
/// brute. The gifts need coin and rifle. The products need skins. The notifications need every
/// monster. The private Make helpers build one prefab each and give back its main component. The
/// static helpers build shared animator data and effects.
/// </summary>
public class LevelAssets
{
	public ItemPool weapons, explosives, potions, towers;
	public Item pistol, rifle, potion, grenade;
	public AIRooster rooster;
	public Explosion explosion;
	public TowerCreator towerCreator;
	public Gift[] gifts;
	public RectTransform giftAmmoEffect;
	public SkinData skins;
	/// <summary>
	/// zombie and brute are set in the constructor and the rest in MakeMonsterKinds; meleeAction
	/// holds the monster whose prefab is named StoneThrower.
	/// </summary>
	public Monster zombie, brute, shooter, kamikaze, rusher, doctor, spawner, general, napoleon, transit, meleeAction;
	public RuntimeAnimatorController chickenController;
	public Item firebomb, icebomb, sparkbomb, poisonbomb;
	public AchievementData killer;
	public ProductsIAP products;
	public GameStructure gameStructure;
	public NotificationData notifications;
	public RectTransform tutorialArrow;
	public LanguageData languages;
	public RuntimeAnimatorController playerController, monsterController;
	public Coin coin;
	public MonsterHealthbar healthbar;
	public Effect fadeUpText;
	public GameObject bulletIcon;
	public ItemPresent itemPresent;
	public AudioMixer mixer, backgroundMixer;

	/// <summary>The folder of the game's language files.</summary>
	public static string LanguageFolder()
	{
		// Walks up from the base directory to the first ancestor that contains a src folder. If no
		// ancestor has one, the loop ends with null and Path.Combine throws ArgumentNullException.
		string dir = System.AppContext.BaseDirectory;
		while (dir != null && !Directory.Exists(System.IO.Path.Combine(dir, "src"))) dir = System.IO.Path.GetDirectoryName(dir);
		return System.IO.Path.Combine(dir, "src", "Assets", "Scripts", "Localization", "Languages");
	}

	public LevelAssets()
	{
		languages = ScriptableObject.CreateInstance<LanguageData>();
		// English comes first and Hebrew is marked reversed. Both files are read at construction,
		// so a missing file makes the whole constructor throw.
		languages.languages = new[] {
			new Language { textData = new TextAsset(File.ReadAllText(System.IO.Path.Combine(LanguageFolder(), "English.xml"))) },
			new Language { textData = new TextAsset(File.ReadAllText(System.IO.Path.Combine(LanguageFolder(), "Hebrew.xml"))), reversed = true },
		};
		mixer = new AudioMixer("StartLevel", "Winner", "Loser", "Menu", "Ingame") { name = "Music" };
		backgroundMixer = new AudioMixer("Background") { name = "Background" };

		// Turn, Shoot and Reload each name Idle as their next state, so the player always falls
		// back to the looping Idle. Shoot also names ShootSpeedMulti as its speed parameter.
		playerController = new RuntimeAnimatorController { name = "Player" };
		playerController.AddState("Idle", "GoToIdle", 1f, loop: true);
		playerController.AddState("Turn", "GoToTurn", 0.2f, next: "Idle");
		playerController.AddState("Shoot", "GoToShoot", 0.583f, next: "Idle", speedParameter: "ShootSpeedMulti");
		playerController.AddState("Reload", "GoToReload", 0.4165f, next: "Idle");

		// The shared controller of the zombie and the brute: a root-motion walk with a footstep
		// event halfway through, an attack that hits halfway, and the two deaths at 1.5 seconds.
		monsterController = new RuntimeAnimatorController { name = "Monster" };
		monsterController.AddState("Walk", "GoToWalk", 1f, loop: true, rootSpeed: 1.2f, speedParameter: "WalkSpeed").Event(0.5f, "OnFootstep");
		monsterController.AddState("Attack", "GoToAttack", 1f, loop: true).Event(0.5f, "OnAttack");
		Deaths(monsterController, 1.5f);

		coin = Add<Coin>(Prefab("Coin", typeof(Animator)));
		// Build.Effect spreads the events evenly over the length. Here i=0 gives 1*1/2 = 0.5 for
		// OnMoneyTake and i=1 gives 1*2/2 = 1 for OnEffectCompleted.
		coin.GetComponent<Animator>().runtimeAnimatorController = Effect(1f, "OnMoneyTake", "OnEffectCompleted");

		GameObject bar = PrefabUI("MonsterHealthbar", new Vector2(60, 8));
		// Build.Child does not touch raycastTarget the way PrefabUI does, so the Health image is
		// switched off here.
		Child(bar, "Health", Vector3.zero, typeof(Image)).GetComponent<Image>().raycastTarget = false;
		healthbar = bar.AddComponent<MonsterHealthbar>();

		fadeUpText = PrefabUI("FadeUpText", new Vector2(200, 30), typeof(Text), typeof(Animator)).AddComponent<Effect>();
		fadeUpText.GetComponent<Animator>().runtimeAnimatorController = Effect(1f, "OnEffectCompleted");

		// Build.ItemBarOf later takes this prefab's Image as the item bar's locked icon.
		bulletIcon = PrefabUI("Bullet", new Vector2(16, 16));
		itemPresent = PrefabUI("ItemPresent", new Vector2(64, 64), typeof(Animator)).AddComponent<ItemPresent>();
		itemPresent.GetComponent<Animator>().runtimeAnimatorController = Effect(2f, "OnEffectCompleted");
		Child(itemPresent.gameObject, "Icon", Vector3.zero, typeof(Image));

		// The achievement must exist before the first MakeMonster call, which puts it in every
		// monster's onDead list.
		killer = ScriptableObject.CreateInstance<AchievementData>();
		killer.id = "killer";
		killer.reportCount = 100;
		// The arguments are health 30, money 20 and damage 10. The zombie keeps the default
		// levelUnlocked of 1, while the brute unlocks at level 2.
		zombie = MakeMonster("Zombie", typeof(AIMelee), monsterController, 30f, 20, 10);
		zombie.gameObject.AddComponent<Trooper>();
		brute = MakeMonster("Brute", typeof(AIMelee), monsterController, 60f, 40, 15, 2);

		// Through MakeWeapon, the infinite pistol gets maxAmmo 0, one-by-one reload and rate of
		// fire 1. The rifle gets maxAmmo 30*2 = 60, fill-clip reload and rate 2.
		pistol = MakeWeapon("Pistol", infinite: true, clip: 6, ammo: 0, levelUnlocked: 0);
		rifle = MakeWeapon("Rifle", infinite: false, clip: 10, ammo: 30, levelUnlocked: 1);
		weapons = ScriptableObject.CreateInstance<ItemPool>();
		weapons.items = new[] { pistol, rifle };

		// Add returns the Item already on the prefab if there is one, and adds a new one
		// otherwise.
		potion = Add<Item>(Prefab("Potion", typeof(Potion)));
		potion.uiName = Str("Strings/Items/Potion");
		Ammo potionAmmo = potion.GetComponent<Ammo>();
		// The potion holds at most five and starts with one.
		potionAmmo.maxAmmo = potionAmmo.maxAmmoInClip = 5;
		potionAmmo.currentAmmo = 1;
		potion.GetComponent<ItemUI>().icon = Sprite("PotionIcon");
		potions = ScriptableObject.CreateInstance<ItemPool>();
		potions.items = new[] { potion };
		// Must come before any MakeExplosive call, which points every explosive's explosion effect
		// at this prefab.
		explosion = MakeExplosion("Explosion", 4f);
		// The grenade starts with 2 ammo and no level lock. Its Damage is shared by the sparks,
		// and the Catapult tower throws it, so it must exist before those are built.
		grenade = MakeExplosive("Grenade", typeof(Explosive), 2);
		explosives = ScriptableObject.CreateInstance<ItemPool>();
		firebomb = MakeGroundExplosive("Firebomb", 1, Ground("Flames", MakeBurning(), typeof(FlamesEnviro)));
		// The Ice component reads its length from the Duration on the same object. Ground then
		// adds the range that puts Frozen on monsters.
		Effect ice = Ground("Ice", MakeFrozen(), typeof(Ice), typeof(Duration));
		ice.GetComponent<Ice>().durationReference = ice.GetComponent<Duration>();
		icebomb = MakeGroundExplosive("Icebomb", 1, ice);
		GameObject sparks = Prefab("Sparks", typeof(Effect), typeof(ElSparks), typeof(Animator));
		// The sparks hold a reference to the grenade's Damage component rather than their own, so
		// a change to the grenade's damage values also shows up here.
		sparks.GetComponent<ElSparks>().damage = grenade.GetComponent<Damage>();
		sparks.GetComponent<Animator>().runtimeAnimatorController = Effect(1f, "OnEffectCompleted");
		sparkbomb = MakeGroundExplosive("Sparkbomb", 2, Ground("SparkField", sparks));
		GameObject poison = Prefab("Poisoned", typeof(Effect), typeof(DPSActor), typeof(Animator));
		poison.GetComponent<DPSActor>().damagePerSecond = 15;
		poison.GetComponent<Animator>().runtimeAnimatorController = Effect(3f, "OnEffectCompleted");
		poisonbomb = MakeGroundExplosive("Poisonbomb", 2, Ground("PoisonCloud", poison));
		// Order of the explosives pool: grenade first, then the four ground explosives.
		explosives.items = new[] { grenade, firebomb, icebomb, sparkbomb, poisonbomb };

		// The rooster gets a 2-unit sphere trigger and a capsule raised to centre height 1.
		rooster = Add<AIRooster>(Prefab("Rooster"));
		rooster.GetComponent<SphereCollider>().radius = 2f;
		rooster.GetComponent<SphereCollider>().isTrigger = true;
		rooster.GetComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		// The chained assignment leaves the same new controller both on the Animator and in
		// roosterAnimator.
		var roosterAnimator = rooster.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "Rooster" };
		roosterAnimator.AddState("Walk", "GoToWalk", 1f, loop: true, rootSpeed: 4f);
		// The throw event fires at 0.3 seconds, halfway through the 0.6-second Throw state.
		roosterAnimator.AddState("Throw", "GoToThrow", 0.6f).Event(0.3f, "OnExplosiveThrown");
		// Runs after all of the rooster's components exist, so every State on it starts disabled.
		DisableStates(rooster.gameObject);

		towers = ScriptableObject.CreateInstance<ItemPool>();
		// Four towers, each with its own AI type; MakeTower sets up only the attack components
		// each type carries.
		towers.items = new[] { MakeTower("GunTower", typeof(AITower)), MakeTower("Catapult", typeof(AICatapult)), MakeTower("MageTower", typeof(AIMage)), MakeTower("Puncher", typeof(AIPunching)) };
		towerCreator = PrefabUI("TowerCreator", new Vector2(64, 64), typeof(TowerCreator), typeof(UIOverSceneObject), typeof(UIButtonOverObject)).GetComponent<TowerCreator>();
		towerCreator.towers = towers;
		towerCreator.GetComponent<UIButtonOverObject>().image = towerCreator.GetComponent<Image>();
		towerCreator.mainButton = Child(towerCreator.gameObject, "MainButton", Vector3.zero, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
		towerCreator.slotParent = Child(towerCreator.gameObject, "Slots", Vector3.zero).AddComponent<RectTransform>();
		// One slot per tower, spaced 40 apart at height 60. With four towers that gives Slot0 at
		// (0,60) through Slot3 at (120,60).
		for (int i = 0; i < towers.items.Length; i++) Child(towerCreator.slotParent.gameObject, "Slot" + i, new Vector3(40 * i, 60, 0), typeof(RectTransform), typeof(Button));

		var gold = Add<GiftGold>(Prefab("GiftGold"));
		gold.coin = coin;
		giftAmmoEffect = PrefabUI("GiftAmmoEffect", new Vector2(48, 48), typeof(Animator)).GetComponent<RectTransform>();
		// With no event names, the loop in Build.Effect runs zero times, so this state has no
		// events.
		giftAmmoEffect.GetComponent<Animator>().runtimeAnimatorController = Effect(1f);
		Child(giftAmmoEffect.gameObject, "Amount", Vector3.zero, typeof(Text));
		var ammoGift = Add<GiftAmmo>(Prefab("GiftAmmo"));
		ammoGift.item = rifle;
		ammoGift.effectPrefab = giftAmmoEffect;
		var medpack = Add<Medpack>(Prefab("Medpack", typeof(Animator)));
		medpack.health = 50;
		medpack.GetComponent<Animator>().runtimeAnimatorController = Effect(0.5f, "OnEffectCompleted");
		var healthGift = Add<GiftHealth>(Prefab("GiftHealth", typeof(ItemProgress)));
		healthGift.medpack = medpack;
		gifts = new Gift[] { gold, ammoGift, healthGift };
		// Add reuses a collider or Animator already on the gift, then sets radius 1 and a new
		// Idle/Open controller on it. Open's completion event falls at 0.5, the very end of the
		// state.
		foreach (Gift gift in gifts) {
			Add<SphereCollider>(gift.gameObject).radius = 1f;
			var giftAnimator = Add<Animator>(gift.gameObject).runtimeAnimatorController = new RuntimeAnimatorController { name = "Gift" };
			giftAnimator.AddState("Idle", null, 1f, loop: true);
			giftAnimator.AddState("Open", "GoToOpen", 0.5f).Event(0.5f, "OnEffectCompleted");
		}

		skins = ScriptableObject.CreateInstance<SkinData>();
		// Products refer to skins[1], so the locked Cowboy must stay second.
		skins.skins = new[] { MakeSkin("Farmer", false), MakeSkin("Cowboy", true) };

		// Must run before the banners, since each Banner reads its monster's name and a monster
		// not yet built is still null.
		MakeMonsterKinds();
		notifications = ScriptableObject.CreateInstance<NotificationData>();
		// Eleven banners, including Napoleon, who is missing from the survival episode's monster
		// list below.
		notifications.monsterNotifications = new[] { Banner(zombie), Banner(brute), Banner(shooter), Banner(kamikaze), Banner(rusher), Banner(doctor),
			Banner(transit), Banner(spawner), Banner(general), Banner(meleeAction), Banner(napoleon) };
		tutorialArrow = PrefabUI("Arrow", new Vector2(40, 40), typeof(UIOverSceneObject)).GetComponent<RectTransform>();

		// The survival mode's data: the episode's monsters and its scenes with their paths' lengths and range zones.
		var path = new Balance.PathData { length = 35, rangeZoneStart = 0.4f, rangeZoneEnd = 0.8f };
		gameStructure = ScriptableObject.CreateInstance<GameStructure>();
		// One episode with ten monsters and one scene from level 1. That scene has two entries of
		// the same path: length 35 with its range zone from 0.4 to 0.8.
		gameStructure.episodes = new[] { new EpisodeStructure {
			monsters = new[] { zombie, brute, shooter, kamikaze, rusher, doctor, transit, spawner, general, meleeAction },
			scenes = new[] { new SceneStructure { sceneName = LevelScene.Name, levelStart = 1, pathInScene = new Balance.ScenePathData { pathData = new[] { path, path } } } },
		} };

		products = ScriptableObject.CreateInstance<ProductsIAP>();
		// Each product id carries a fixed amount: 1000 gold and 3 potions. The skin product maps
		// to the Cowboy skin.
		products.iapGoldProductIds = new[] { new ProductsIAP.ConsumableIAP { id = "gold_1000", amount = 1000 } };
		products.iapPotionProductIds = new[] { new ProductsIAP.ConsumableIAP { id = "potions_3", amount = 3 } };
		products.iapSkinIds = new[] { new ProductsIAP.SkinIAP { id = "skin_cowboy", skin = skins.skins[1] } };
	}

	static InfoBanner Banner(Monster monster)
	{
		// The keys come from the monster's name: a monster named Zombie gets ZombiePicture and
		// Strings/Monsters/Zombie.
		return new InfoBanner { target = monster, image = Sprite(monster.name + "Picture"), info = Str("Strings/Monsters/" + monster.name) };
	}

	/// <summary>Animator data of a walking monster: root-motion walk, an attack and a death that ends with the Dead event.</summary>
	static RuntimeAnimatorController Walker(string name, float speed = 1.5f)
	{
		// Unlike the shared monsterController, each walker gets its own controller, so callers can
		// add states without touching other kinds. The default root speed is 1.5, while the shared
		// controller uses 1.2.
		var c = new RuntimeAnimatorController { name = name };
		c.AddState("Walk", "GoToWalk", 1f, loop: true, rootSpeed: speed, speedParameter: "WalkSpeed");
		Deaths(c, 1f);
		c.AddState("Attack", "GoToAttack", 1f, loop: true).Event(0.5f, "OnAttack");
		return c;
	}

	/// <summary>A monster's two deaths: final states that end with the Dead event.</summary>
	static void Deaths(RuntimeAnimatorController c, float length)
	{
		// Each event sits at the state's full length, so Dead fires only as the animation ends.
		c.AddState("Dead", "GoToDead", length, final: true).Event(length, "Dead");
		c.AddState("DeadExplosion", "GoToDeadExplosion", length, final: true).Event(length, "Dead");
	}

	static MonsterGroup Group(Monster m, int count)
	{
		// A group of one monster type with the given count, spawned 0.5 seconds apart.
		return new MonsterGroup { monsters = new[] { new MonsterType { entity = m, count = count } }, monsterSpawnInterval = 0.5f };
	}

	/// <summary>The monster kinds after the zombie and the brute, each with the animator data its scripts' events need.</summary>
	void MakeMonsterKinds()
	{
		RuntimeAnimatorController c = Walker("Shooter");
		// ShotHit fires at 0.3, halfway through the 0.6-second loop, and ShotCompleted fires at
		// its end.
		c.AddState("Shoot", "GoToShoot", 0.6f, loop: true).Event(0.3f, "ShotHit").Event(0.6f, "ShotCompleted");
		shooter = MakeMonster("Shooter", typeof(AIShooter), c, 40f, 30, 5, 2);
		var shoot = shooter.GetComponent<Shooter.Shoot>();
		shoot.minShots = 2;
		shoot.maxShots = 3;
		shoot.rifleFireEffect.parent = Child(shooter.gameObject, "Muzzle", new Vector3(0, 1, 1)).transform;
		// Reuses the pistol's fire effect, so this needs the pistol built first.
		shoot.rifleFireEffect.effect = pistol.GetComponent<Weapon>().visual.shootFireEffect.gameObject;
		shoot.bullets = Add<BulletsNPC>(Prefab("NpcBullets"));
		shoot.bullets.speed = 0.5f;

		c = Walker("Kamikaze");
		c.AddState("Run", "GoToRun", 1f, loop: true, rootSpeed: 3f);
		c.AddState("Rest", "GoToRest", 1f, loop: true);
		// The damage argument is 0. The kamikaze's harm comes from the added Damage of a fixed 20
		// with no critical hits, and from a 10-unit explosion parented to it.
		kamikaze = MakeMonster("Kamikaze", typeof(AIKamikaze), c, 30f, 25, 0, 2);
		Damage blast = kamikaze.gameObject.AddComponent<Damage>();
		blast.minDamage = blast.maxDamage = 20;
		blast.criticalHitChance = 0;
		kamikaze.GetComponent<AIKamikaze>().explosion.effect = MakeExplosion("KamikazeExplosion", 10f).gameObject;
		kamikaze.GetComponent<AIKamikaze>().explosion.parent = kamikaze.transform;

		c = Walker("Rusher");
		c.AddState("Rush", "GoToRush", 1f, loop: true, rootSpeed: 3f).Event(0.2f, "OnRush");
		rusher = MakeMonster("Rusher", typeof(AIRusher), c, 50f, 30, 15, 2);

		c = Walker("Doctor");
		// The heal is entered by GoToRangeAction and reports OnHealCompleted at the state's end.
		c.AddState("Heal", "GoToRangeAction", 1f).Event(1f, "OnHealCompleted");
		doctor = MakeMonster("Doctor", typeof(AIDoctor), c, 40f, 30, 5, 2);
		var heal = doctor.GetComponent<Doctor.Heal>();
		// The heal range is a child's trigger: it is no part of the doctor that shots and blasts hit.
		heal.healRange = Child(doctor.gameObject, "HealRange", Vector3.zero, typeof(SphereCollider)).GetComponent<SphereCollider>();
		heal.healRange.radius = 5f;
		heal.healRange.isTrigger = true;
		GameObject healEffect = Prefab("HealEffect", typeof(Renderer), typeof(AnimatedTexture));
		healEffect.GetComponent<Renderer>().material = new Material(new Shader { name = "Effect" });
		healEffect.GetComponent<AnimatedTexture>().loop = false;
		// Both heal fields point to one non-looping AnimatedTexture.
		heal.healEffect = heal.monsterHealEffect = healEffect.GetComponent<AnimatedTexture>();

		transit = MakeMonster("Transit", typeof(AITransit), Walker("Transit"), 30f, 10, 0, 2);

		c = Walker("Spawner");
		// Walker always adds Dead, so Find succeeds. Inserting at index 0 keeps the events in time
		// order, with OnSpawn at 0.1 before Dead at 1. The spawner therefore releases its two
		// zombies early in its death.
		c.states.Find(s => s.name == "Dead").events.Insert(0, new System.Collections.Generic.KeyValuePair<float, string>(0.1f, "OnSpawn"));
		spawner = MakeMonster("Spawner", typeof(AISpawner), c, 40f, 30, 10, 3);
		spawner.GetComponent<Spawner.Spawn>().group = Group(zombie, 2);

		c = Walker("General");
		// The general spawns one zombie at 0.3 into each Spawn state.
		c.AddState("Spawn", "GoToSpawn", 1f).Event(0.3f, "OnSpawn");
		general = MakeMonster("General", typeof(AIGeneral), c, 60f, 40, 10, 3);
		general.GetComponent<Spawner.Spawn>().group = Group(zombie, 1);

		c = Walker("MeleeAction");
		c.AddState("Action", "GoToAction", 1f).Event(0.3f, "OnActionEvent").Event(1f, "OnActionCompleted");
		meleeAction = MakeMonster("StoneThrower", typeof(AIMeleeAction), c, 50f, 30, 10, 3);
		var action = meleeAction.GetComponent<MeleeAction.Action>();
		// The stone is a child one unit to the side, and the thrown stone brings one zombie.
		action.stoneTrans = Child(meleeAction.gameObject, "Stone", new Vector3(1, 0, 0)).transform;
		action.stoneGroup = Group(zombie, 1);

		// Napoleon has no Walk or Attack: only Idle, Spawn and the deaths. Its stats are health
		// 300, money 200, damage 0 and levelUnlocked 3.
		c = new RuntimeAnimatorController { name = "Napoleon" };
		c.AddState("Idle", "GoToIdle", 1f, loop: true);
		c.AddState("Spawn", "GoToSpawn", 1f).Event(0.3f, "OnSpawn").Event(1f, "OnSpawnCompleted");
		Deaths(c, 1f);
		napoleon = MakeMonster("Napoleon", typeof(AINapoleon), c, 300f, 200, 0, 3);
		napoleon.GetComponent<Napoleon.Idle>().idleTimeMin = 3;
		napoleon.GetComponent<Napoleon.Idle>().idleTimeMax = 6;
		// Napoleon's spawn groups are one zombie and one brute, so both must exist before this
		// point.
		napoleon.GetComponent<Napoleon.Spawn>().groups = new[] { Group(zombie, 1), Group(brute, 1) };
		AwakeBoss awake = Add<AwakeBoss>(Prefab("AwakeBoss", typeof(Animator)));
		// With length 1 and two events, OnBossAwake falls at 0.5 and OnEffectCompleted at 1.
		awake.GetComponent<Animator>().runtimeAnimatorController = Effect(1f, "OnBossAwake", "OnEffectCompleted");
		napoleon.GetComponent<AINapoleon>().awakeEffect = awake;

		// The chicken walks at root speed 1 and ends its Pose state with OnPoseCompleted.
		chickenController = Walker("Chicken", 1f);
		chickenController.AddState("Pose", "GoToPose", 1f).Event(1f, "OnPoseCompleted");
	}

	/// <summary>A monster of the given kind (its AI) with a body, a capsule, a coin to drop and a healthbar.</summary>
	Monster MakeMonster(string name, System.Type ai, RuntimeAnimatorController controller, float health, int moneyDrop, int damage, int levelUnlocked = 1)
	{
		// Needs killer, coin and healthbar already set.
		GameObject go = Prefab(name, ai, typeof(AchievementReporter));
		go.GetComponent<Animator>().runtimeAnimatorController = controller;
		go.GetComponent<AchievementReporter>().onDead = new[] { killer };
		var capsule = go.GetComponent<CapsuleCollider>();
		capsule.center = new Vector3(0, 1, 0);
		capsule.radius = 0.5f;
		capsule.height = 2f;
		GameObject body = Child(go, "Body", new Vector3(0, 1, 0), typeof(MeshFilter), typeof(Renderer));
		body.GetComponent<MeshFilter>().mesh = Mesh(new Vector3(1, 2, 1));
		body.GetComponent<Renderer>().material = new Material(new Shader { name = "Custom/UnlitRimLight" });
		// Comes after the AI and reporter are on the prefab, so their States start disabled too.
		DisableStates(go);
		var monster = go.GetComponent<Monster>();
		monster.levelUnlocked = levelUnlocked;
		monster.moneyDrop = moneyDrop;
		monster.damage = damage;
		monster.moneyMesh = coin.gameObject;
		monster.randomizeDying = false;
		var hp = go.GetComponent<Health>();
		// The monster starts at full health, which equals maxHealth.
		hp.maxHealth = hp.health = health;
		hp.healthbar = healthbar;
		Add<Data>(go).averageVelocity = 1.2f;
		return monster;
	}

	static Explosion MakeExplosion(string name, float radius)
	{
		// Every explosion deals 40 to 60 explosive damage with no critical hits, over a sphere
		// trigger of the given radius.
		Explosion e = Add<Explosion>(Prefab(name, typeof(ExplosionEventRaiser), typeof(Animator), typeof(Damage)));
		Damage blast = e.GetComponent<Damage>();
		blast.type = Health.DamageFrom.Explosive;
		blast.minDamage = 40;
		blast.maxDamage = 60;
		blast.criticalHitChance = 0;
		e.GetComponent<SphereCollider>().radius = radius;
		e.GetComponent<SphereCollider>().isTrigger = true;
		e.GetComponent<ExplosionEventRaiser>().flashColor = new Color(1, 1, 1, 0.5f);
		e.GetComponent<Animator>().runtimeAnimatorController = Effect(0.5f, "OnEffectCompleted");
		return e;
	}

	/// <summary>A ground effect that puts an actor effect on the monsters in its range when it starts.</summary>
	static Effect Ground(string name, GameObject actorEffect, params System.Type[] components)
	{
		// Components passed in go on the prefab first. The DPSEnviro then gets a 4-unit sphere and
		// the actor effect's Effect component, and it applies that effect as it starts.
		GameObject go = Prefab(name, components);
		var dps = go.AddComponent<DPSEnviro>();
		dps.range = Add<SphereCollider>(go);
		dps.range.radius = 4;
		dps.actorEffect = actorEffect.GetComponent<Effect>();
		dps.applyOnStart = true;
		go.AddComponent<Animator>().runtimeAnimatorController = Effect(3f, "OnEffectCompleted");
		// Add returns an Effect already among the passed components, or adds one.
		return Add<Effect>(go);
	}

	/// <summary>Burning: damage over time and the burning material on the monster's body.</summary>
	static GameObject MakeBurning()
	{
		GameObject go = Prefab("Burning", typeof(Flames), typeof(DPSActor), typeof(MaterialChange), typeof(Animator));
		go.GetComponent<DPSActor>().damagePerSecond = 60;
		go.GetComponent<MaterialChange>().changeMaterial = new Material(new Shader { name = "Burning" });
		go.GetComponent<Animator>().runtimeAnimatorController = Effect(3f, "OnEffectCompleted");
		return go;
	}

	/// <summary>Frozen: stops the monster's animator for a while and puts out its flames.</summary>
	static GameObject MakeFrozen()
	{
		GameObject go = Prefab("Frozen", typeof(Effect), typeof(Frozen), typeof(IncompatibleEffects), typeof(Duration));
		go.GetComponent<Frozen>().durationReference = go.GetComponent<Duration>();
		go.GetComponent<Duration>().basicDuration = 2;
		// Names the Flames type as incompatible, so the freeze is tied to the burning effect by
		// that name.
		go.GetComponent<IncompatibleEffects>().typeNames = new[] { "Flames" };
		return go;
	}

	/// <summary>An explosive that leaves a ground effect where it lands; it is locked at first, so it starts with no ammo.</summary>
	Item MakeGroundExplosive(string name, int levelUnlocked, Effect groundEffect)
	{
		// Passes 0 ammo, so the ground explosive starts empty.
		Item item = MakeExplosive(name, typeof(ExplosiveEnviro), 0);
		item.GetComponent<ItemProgress>().levelUnlocked = levelUnlocked;
		item.GetComponent<ExplosiveEnviro>().groundEffect = groundEffect;
		// Overrides the 40 to 60 damage MakeExplosive set, leaving the blast weaker than the
		// grenade's.
		item.GetComponent<Damage>().minDamage = 10;
		item.GetComponent<Damage>().maxDamage = 20;
		return item;
	}

	/// <summary>An explosive item that flies in an arc and detonates into the explosion.</summary>
	Item MakeExplosive(string name, System.Type type, int ammo)
	{
		// Reads the explosion field, so it needs MakeExplosion run first. Every explosive holds at
		// most 5 and costs 50 per unit of ammo.
		GameObject go = Prefab(name, type, typeof(MoveParabolic), typeof(Damage));
		go.GetComponent<ItemUI>().icon = Sprite(name + "Icon");
		go.GetComponent<ItemUI>().dragIcon = Sprite(name + "Drag");
		Ammo a = go.GetComponent<Ammo>();
		a.maxAmmo = a.maxAmmoInClip = 5;
		a.currentAmmo = ammo;
		a.ammoPrice = 50;
		Damage d = go.GetComponent<Damage>();
		d.type = Health.DamageFrom.Explosive;
		d.minDamage = 40;
		d.maxDamage = 60;
		d.criticalHitChance = 0;
		var explosive = go.GetComponent<Explosive>();
		explosive.damageReference = d;
		explosive.explosion.effect = explosion.gameObject;
		go.GetComponent<Item>().uiName = Str("Strings/Items/" + name);
		return go.GetComponent<Item>();
	}

	/// <summary>A tower item of the given kind: a range trigger and an attack state whose animation hits halfway.</summary>
	Item MakeTower(string name, System.Type ai)
	{
		GameObject go = Prefab(name, ai, typeof(Item), typeof(ItemProgress), typeof(ItemUI));
		go.GetComponent<ItemUI>().icon = Sprite(name + "Icon");
		go.GetComponent<ItemProgress>().levelUnlocked = 1;
		var range = go.GetComponent<SphereCollider>();
		// The 7-unit range trigger is also handed to the tower AI.
		range.radius = 7f;
		range.isTrigger = true;
		go.GetComponent<AIBaseTower>().rangeCollider = range;
		var controller = new RuntimeAnimatorController { name = name };
		Add<Animator>(go).runtimeAnimatorController = controller;
		controller.AddState("Idle", "GoToIdle", 1f, loop: true);
		// The attack state lasts 0.5 with its hit at 0.25; the animLength values below are set to
		// match that 0.5.
		controller.AddState("Attack", "GoToShoot", 0.5f, next: "Idle").Event(0.25f, "OnAttack");
		go.GetComponent<Tower.Idle>().animLength = 0.5f;
		Damage damage = go.GetComponent<Damage>();
		// Not every tower kind carries a Damage component, so the damage values are set only when
		// one is present.
		if (damage != null) {
			damage.minDamage = 20;
			damage.maxDamage = 30;
			damage.criticalHitChance = 0;
		}
		// Shooting and magic find this point by its name, Snap. Throwing holds it as a reference.
		Transform snap = Child(go, "Snap", new Vector3(0, 3, 0)).transform;
		if (go.GetComponent<Tower.Shoot>() != null) {
			go.GetComponent<Tower.Shoot>().animLength = 0.5f;
			// The tower's gun is a full MakeWeapon: infinite, with a clip of 100, plus its own
			// bullets and fire prefabs.
			go.GetComponent<Tower.Shoot>().weapons = new[] { MakeWeapon(name + "Gun", infinite: true, clip: 100, ammo: 0, levelUnlocked: 0).GetComponent<Weapon>() };
			go.GetComponent<Tower.Shoot>().weapons[0].visual.shotFireTransName = "Snap";
		}
		if (go.GetComponent<Tower.Throw>() != null) {
			go.GetComponent<Tower.Throw>().animLength = 0.5f;
			go.GetComponent<Tower.Throw>().snapThrow = snap;
			go.GetComponent<Tower.Throw>().explosiveToThrow = grenade.GetComponent<Explosive>();
		}
		if (go.GetComponent<Tower.Magic>() != null) {
			Tower.Magic magic = go.GetComponent<Tower.Magic>();
			magic.animLength = 0.5f;
			magic.laserTransName = "Snap";
			GameObject spell = Prefab("Magic", typeof(DPSActor), typeof(Animator));
			spell.GetComponent<DPSActor>().damagePerSecond = 40;
			spell.GetComponent<Animator>().runtimeAnimatorController = Effect(1f, "OnEffectCompleted");
			spell.AddComponent<Effect>();
			magic.magicPrefab = spell;
			GameObject laser = Prefab("Laser", typeof(LineRenderer), typeof(Animator));
			laser.GetComponent<LineRenderer>().material = new Material(new Shader { name = "Laser" });
			laser.GetComponent<Animator>().runtimeAnimatorController = Effect(0.3f, "OnEffectCompleted");
			laser.AddComponent<Effect>();
			magic.magicLaserPrefab = laser;
		}
		if (go.GetComponent<Tower.Punch>() != null) {
			go.GetComponent<Tower.Punch>().animLength = 0.5f;
			SphereCollider fist = Child(go, "Fist", new Vector3(0, 0, 2), typeof(SphereCollider)).GetComponent<SphereCollider>();
			fist.radius = 3f;
			fist.isTrigger = true;
			go.GetComponent<Tower.Punch>().colliders = new[] { fist };
		}
		// Runs last so that all of the tower's States start disabled.
		DisableStates(go);
		return go.GetComponent<Item>();
	}

	Item MakeWeapon(string name, bool infinite, int clip, int ammo, int levelUnlocked)
	{
		GameObject go = Prefab(name, typeof(Weapon), typeof(Ammo), typeof(Damage));
		var item = go.GetComponent<Item>();
		item.uiName = Str("Strings/Items/" + name);
		go.GetComponent<ItemProgress>().levelUnlocked = levelUnlocked;
		go.GetComponent<ItemUI>().icon = Sprite(name + "Icon");

		var a = go.GetComponent<Ammo>();
		a.infiniteAmmo = infinite;
		a.maxAmmoInClip = clip;
		// maxAmmo is 0 for infinite weapons and twice the starting ammo otherwise: 30 gives 60.
		a.maxAmmo = infinite ? 0 : ammo * 2;
		a.currentAmmo = ammo;
		a.reloadType = infinite ? Ammo.ReloadType.OneByOne : Ammo.ReloadType.FillClip;
		a.ammoPrice = 5;
		// Upgrade pairs the values with prices. This gives two levels: value 2 at 100 and value 4
		// at 300. The damage upgrade below gives 5 at 150 and 10 at 400.
		a.ammo = Upgrade(2, 100, 4, 300);

		var d = go.GetComponent<Damage>();
		d.minDamage = 8;
		d.maxDamage = 14;
		d.criticalHitChance = 10;
		d.damage = Upgrade(5, 150, 10, 400);

		var bullets = Add<Bullets>(Prefab(name + "Bullets", typeof(Rigidbody)));
		// The bullets fly in a loop and end in a 0.1-second Hit whose completion event falls at
		// its end.
		bullets.GetComponent<SphereCollider>().radius = 1f;
		bullets.criticalString = Str("Strings/Critical");
		var bulletsAnimator = bullets.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "Bullets" };
		bulletsAnimator.AddState("Fly", null, 1f, loop: true);
		bulletsAnimator.AddState("Hit", "GoToHit", 0.1f).Event(0.1f, "OnEffectCompleted");

		var fire = Add<Effect>(Prefab(name + "Fire", typeof(Animator)));
		fire.GetComponent<Animator>().runtimeAnimatorController = Effect(0.1f, "OnEffectCompleted");

		var weapon = go.GetComponent<Weapon>();
		weapon.spread = 0.1f;
		weapon.superBullets = 3;
		weapon.rateOfFire = infinite ? 1f : 2f;
		// Matches the ShotFire child that MakeSkin puts on every skin.
		weapon.visual.shotFireTransName = "ShotFire";
		weapon.visual.bulletsEffect = bullets;
		weapon.visual.shootFireEffect = fire;
		weapon.visual.bulletFull = Sprite("BulletFull", 16);
		weapon.visual.bulletEmpty = Sprite("BulletEmpty", 16);
		weapon.visual.shoot = Clip("Shot");
		weapon.visual.reload = Clip("Reload");
		return item;
	}

	static Skin MakeSkin(string name, bool locked)
	{
		GameObject go = Prefab(name, typeof(Animator));
		// The ShotFire point sits at (0.3, 1.4, 0.6) on the skin, and weapons find it by that
		// name.
		Child(go, "ShotFire", new Vector3(0.3f, 1.4f, 0.6f));
		var skin = go.AddComponent<Skin>();
		skin.visual.picture = Sprite(name + "Picture");
		skin.locked = locked;
		return skin;
	}
}
