// Host-side assets and prefabs of a level, made in code as the Unity project would hold them (placeholder art).
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using HUD;
using static Build;

public class LevelAssets
{
	public ItemPool weapons, explosives, potions;
	public Item pistol, rifle, potion;
	public SkinData skins;
	public Monster zombie, brute;
	public LanguageData languages;
	public RuntimeAnimatorController playerController, monsterController;
	public Coin coin;
	public MonsterHealthbar healthbar;
	public Effect fadeUpText;
	public GameObject bulletIcon;
	public ItemPresent itemPresent;
	public AudioMixer mixer;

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
		mixer = new AudioMixer { name = "Mixer" };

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

		healthbar = MakePrefabUI("MonsterHealthbar", new Vector2(60, 8)).AddComponent<MonsterHealthbar>();

		fadeUpText = MakePrefabUI("FadeUpText", new Vector2(200, 30), typeof(Text), typeof(Animator)).AddComponent<Effect>();
		fadeUpText.GetComponent<Animator>().runtimeAnimatorController = Effect(1f, "OnEffectCompleted");

		bulletIcon = MakePrefabUI("Bullet", new Vector2(16, 16));
		itemPresent = MakePrefabUI("ItemPresent", new Vector2(64, 64), typeof(Animator)).AddComponent<ItemPresent>();
		itemPresent.GetComponent<Animator>().runtimeAnimatorController = Effect(2f, "OnEffectCompleted");
		Child(itemPresent.gameObject, "Icon", Vector3.zero, typeof(Image));

		zombie = MakeMonster("Zombie", 30f, 20, 10);
		brute = MakeMonster("Brute", 60f, 40, 15);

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
		explosives = ScriptableObject.CreateInstance<ItemPool>();
		explosives.items = new Item[0];

		skins = ScriptableObject.CreateInstance<SkinData>();
		skins.skins = new[] { MakeSkin("Farmer", false), MakeSkin("Cowboy", true) };
	}

	static GameObject MakePrefabUI(string name, Vector2 size, params System.Type[] components)
	{
		GameObject go = Prefab(name);
		go.AddComponent<RectTransform>().sizeDelta = size;
		go.AddComponent<Image>().raycastTarget = false;
		foreach (System.Type t in components) go.AddComponent(t);
		if (name == "MonsterHealthbar") {
			GameObject fill = Child(go, "Health", Vector3.zero, typeof(Image));
			fill.GetComponent<Image>().raycastTarget = false;
		}
		foreach (Graphic g in go.GetComponents<Graphic>()) g.raycastTarget = false;
		return go;
	}

	Monster MakeMonster(string name, float health, int moneyDrop, int damage)
	{
		GameObject go = Prefab(name, typeof(AIMelee));
		go.GetComponent<Animator>().runtimeAnimatorController = monsterController;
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
