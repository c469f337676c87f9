// Host-side assets and prefabs of a level, made in code as the Unity project would hold them (placeholder art).
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using HUD;
using static Build;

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
	public Monster zombie, brute;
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
		string dir = System.AppContext.BaseDirectory;
		while (dir != null && !Directory.Exists(System.IO.Path.Combine(dir, "src"))) dir = System.IO.Path.GetDirectoryName(dir);
		return System.IO.Path.Combine(dir, "src", "Assets", "Scripts", "Localization", "Languages");
	}

	public LevelAssets()
	{
		languages = ScriptableObject.CreateInstance<LanguageData>();
		languages.languages = new[] {
			new Language { textData = new TextAsset(File.ReadAllText(System.IO.Path.Combine(LanguageFolder(), "English.xml"))) },
			new Language { textData = new TextAsset(File.ReadAllText(System.IO.Path.Combine(LanguageFolder(), "Hebrew.xml"))), reversed = true },
		};
		mixer = new AudioMixer { name = "Music" };
		backgroundMixer = new AudioMixer { name = "Background" };

		playerController = new RuntimeAnimatorController { name = "Player" };
		playerController.AddState("Idle", "GoToIdle", 1f, loop: true);
		playerController.AddState("Turn", "GoToTurn", 0.2f, next: "Idle");
		playerController.AddState("Shoot", "GoToShoot", 0.583f, next: "Idle", speedParameter: "ShootSpeedMulti");
		playerController.AddState("Reload", "GoToReload", 0.4165f, next: "Idle");

		monsterController = new RuntimeAnimatorController { name = "Monster" };
		monsterController.AddState("Walk", "GoToWalk", 1f, loop: true, rootSpeed: 1.2f, speedParameter: "WalkSpeed").Event(0.5f, "OnFootstep");
		monsterController.AddState("Attack", "GoToAttack", 1f, loop: true).Event(0.5f, "OnAttack");
		monsterController.AddState("Dead", "GoToDead", 1.5f).Event(1.5f, "Dead");
		monsterController.AddState("DeadExplosion", "GoToDeadExplosion", 1.5f).Event(1.5f, "Dead");

		coin = Add<Coin>(Prefab("Coin", typeof(Animator)));
		coin.GetComponent<Animator>().runtimeAnimatorController = Effect(1f, "OnMoneyTake", "OnEffectCompleted");

		GameObject bar = PrefabUI("MonsterHealthbar", new Vector2(60, 8));
		Child(bar, "Health", Vector3.zero, typeof(Image)).GetComponent<Image>().raycastTarget = false;
		healthbar = bar.AddComponent<MonsterHealthbar>();

		fadeUpText = PrefabUI("FadeUpText", new Vector2(200, 30), typeof(Text), typeof(Animator)).AddComponent<Effect>();
		fadeUpText.GetComponent<Animator>().runtimeAnimatorController = Effect(1f, "OnEffectCompleted");

		bulletIcon = PrefabUI("Bullet", new Vector2(16, 16));
		itemPresent = PrefabUI("ItemPresent", new Vector2(64, 64), typeof(Animator)).AddComponent<ItemPresent>();
		itemPresent.GetComponent<Animator>().runtimeAnimatorController = Effect(2f, "OnEffectCompleted");
		Child(itemPresent.gameObject, "Icon", Vector3.zero, typeof(Image));

		zombie = MakeMonster("Zombie", typeof(AIMelee), monsterController, 30f, 20, 10);
		brute = MakeMonster("Brute", typeof(AIMelee), monsterController, 60f, 40, 15);

		pistol = MakeWeapon("Pistol", infinite: true, clip: 6, ammo: 0, levelUnlocked: 0);
		rifle = MakeWeapon("Rifle", infinite: false, clip: 10, ammo: 30, levelUnlocked: 1);
		weapons = ScriptableObject.CreateInstance<ItemPool>();
		weapons.items = new[] { pistol, rifle };

		potion = Add<Item>(Prefab("Potion", typeof(Potion)));
		potion.uiName = Str("Strings/Items/Potion");
		Ammo potionAmmo = potion.GetComponent<Ammo>();
		potionAmmo.maxAmmo = potionAmmo.maxAmmoInClip = 5;
		potionAmmo.currentAmmo = 1;
		potion.GetComponent<ItemUI>().icon = Sprite("PotionIcon");
		potions = ScriptableObject.CreateInstance<ItemPool>();
		potions.items = new[] { potion };
		explosion = Add<Explosion>(Prefab("Explosion", typeof(ExplosionEventRaiser), typeof(Animator), typeof(Damage)));
		Damage blast = explosion.GetComponent<Damage>();
		blast.type = Health.DamageFrom.Explosive;
		blast.minDamage = 40;
		blast.maxDamage = 60;
		blast.criticalHitChance = 0;
		explosion.GetComponent<SphereCollider>().radius = 4f;
		explosion.GetComponent<SphereCollider>().isTrigger = true;
		explosion.GetComponent<ExplosionEventRaiser>().flashColor = new Color(1, 1, 1, 0.5f);
		explosion.GetComponent<Animator>().runtimeAnimatorController = Effect(0.5f, "OnEffectCompleted");
		grenade = MakeExplosive("Grenade", typeof(Explosive), 2);
		explosives = ScriptableObject.CreateInstance<ItemPool>();
		explosives.items = new[] { grenade };

		rooster = Add<AIRooster>(Prefab("Rooster"));
		rooster.GetComponent<SphereCollider>().radius = 2f;
		rooster.GetComponent<SphereCollider>().isTrigger = true;
		rooster.GetComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		var roosterAnimator = rooster.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = "Rooster" };
		roosterAnimator.AddState("Walk", "GoToWalk", 1f, loop: true, rootSpeed: 4f);
		roosterAnimator.AddState("Throw", "GoToThrow", 0.6f).Event(0.3f, "OnExplosiveThrown");

		towers = ScriptableObject.CreateInstance<ItemPool>();
		towers.items = new[] { MakeTower("GunTower", typeof(AITower)), MakeTower("Catapult", typeof(AICatapult)), MakeTower("MageTower", typeof(AIMage)), MakeTower("Puncher", typeof(AIPunching)) };
		towerCreator = PrefabUI("TowerCreator", new Vector2(64, 64), typeof(TowerCreator), typeof(UIOverSceneObject), typeof(UIButtonOverObject)).GetComponent<TowerCreator>();
		towerCreator.towers = towers;
		towerCreator.GetComponent<UIButtonOverObject>().image = towerCreator.GetComponent<Image>();
		towerCreator.mainButton = Child(towerCreator.gameObject, "MainButton", Vector3.zero, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
		towerCreator.slotParent = Child(towerCreator.gameObject, "Slots", Vector3.zero).AddComponent<RectTransform>();
		for (int i = 0; i < towers.items.Length; i++) Child(towerCreator.slotParent.gameObject, "Slot" + i, new Vector3(40 * i, 60, 0), typeof(RectTransform), typeof(Button));

		var gold = Add<GiftGold>(Prefab("GiftGold"));
		gold.coin = coin;
		giftAmmoEffect = PrefabUI("GiftAmmoEffect", new Vector2(48, 48), typeof(Animator)).GetComponent<RectTransform>();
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
		foreach (Gift gift in gifts) {
			Add<SphereCollider>(gift.gameObject).radius = 1f;
			var giftAnimator = Add<Animator>(gift.gameObject).runtimeAnimatorController = new RuntimeAnimatorController { name = "Gift" };
			giftAnimator.AddState("Idle", null, 1f, loop: true);
			giftAnimator.AddState("Open", "GoToOpen", 0.5f).Event(0.5f, "OnEffectCompleted");
		}

		skins = ScriptableObject.CreateInstance<SkinData>();
		skins.skins = new[] { MakeSkin("Farmer", false), MakeSkin("Cowboy", true) };
	}

	/// <summary>A monster of the given kind (its AI) with a body, a capsule, a coin to drop and a healthbar.</summary>
	public Monster MakeMonster(string name, System.Type ai, RuntimeAnimatorController controller, float health, int moneyDrop, int damage)
	{
		GameObject go = Prefab(name, ai);
		go.GetComponent<Animator>().runtimeAnimatorController = controller;
		var capsule = go.GetComponent<CapsuleCollider>();
		capsule.center = new Vector3(0, 1, 0);
		capsule.radius = 0.5f;
		capsule.height = 2f;
		Child(go, "Body", new Vector3(0, 1, 0), typeof(MeshFilter), typeof(Renderer)).GetComponent<MeshFilter>().mesh = Mesh(new Vector3(1, 2, 1));
		var monster = go.GetComponent<Monster>();
		monster.moneyDrop = moneyDrop;
		monster.damage = damage;
		monster.moneyMesh = coin.gameObject;
		monster.randomizeDying = false;
		var hp = go.GetComponent<Health>();
		hp.maxHealth = hp.health = health;
		hp.healthbar = healthbar;
		Add<Data>(go).averageVelocity = 1.2f;
		return monster;
	}

	/// <summary>An explosive item that flies in an arc and detonates into the explosion.</summary>
	public Item MakeExplosive(string name, System.Type type, int ammo)
	{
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
		range.radius = 7f;
		range.isTrigger = true;
		go.GetComponent<AIBaseTower>().rangeCollider = range;
		var controller = new RuntimeAnimatorController { name = name };
		Add<Animator>(go).runtimeAnimatorController = controller;
		controller.AddState("Idle", "GoToIdle", 1f, loop: true);
		controller.AddState("Attack", "GoToShoot", 0.5f, next: "Idle").Event(0.25f, "OnAttack");
		go.GetComponent<Tower.Idle>().animLength = 0.5f;
		Damage damage = go.GetComponent<Damage>();
		if (damage != null) {
			damage.minDamage = 20;
			damage.maxDamage = 30;
			damage.criticalHitChance = 0;
		}
		Transform snap = Child(go, "Snap", new Vector3(0, 3, 0)).transform;
		if (go.GetComponent<Tower.Shoot>() != null) {
			go.GetComponent<Tower.Shoot>().animLength = 0.5f;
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
		a.maxAmmo = infinite ? 0 : ammo * 2;
		a.currentAmmo = ammo;
		a.reloadType = infinite ? Ammo.ReloadType.OneByOne : Ammo.ReloadType.FillClip;
		a.ammoPrice = 5;
		a.ammo = Upgrade(2, 100, 4, 300);

		var d = go.GetComponent<Damage>();
		d.minDamage = 8;
		d.maxDamage = 14;
		d.criticalHitChance = 10;
		d.damage = Upgrade(5, 150, 10, 400);

		var bullets = Add<Bullets>(Prefab(name + "Bullets", typeof(Rigidbody)));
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
		Child(go, "ShotFire", new Vector3(0.3f, 1.4f, 0.6f));
		var skin = go.AddComponent<Skin>();
		skin.visual.picture = Sprite(name + "Picture");
		skin.locked = locked;
		return skin;
	}
}
