/*
 * Registers the map scene with the host. Register builds five shared prefabs once and captures
 * them, with the assets from LevelScene.Register, in the callback that runs Scene. Scene sets up a
 * camera that scrolls sideways inside a bounding box over a root of three level milestones. It
 * also builds a canvas with energy, money and an info button, and a MenuManager whose HUD opens
 * the energy, settings, survival, info and garage menus. Once all menus exist, every menu under
 * the manager is set not to pause the game. Each milestone loads LevelScene's single scene name
 * for its own level index.
 */
using System;
using CameraEffects;
using HUD;
using Menus;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>The level map scene as the Unity scene holds it: milestones along a scrolling camera, energy, menus, the garage,
/// settings, survival mode, monster info and the music; the host's part for the jobs between levels.</summary>
public static class MapScene
{
	public const string Name = "Map";

	/// <summary>
	/// Takes the assets that LevelScene.Register returns. The five prefabs below are made once,
	/// here, and reused by all three milestones each time Scene runs.
	/// </summary>
	public static void Register(LevelAssets a)
	{
		GameObject label = PrefabUI("Label", new Vector2(80, 20), typeof(Text), typeof(UIOverSceneObject));
		// The milestone button's UIButtonOverObject is pointed at the button's own Image.
		GameObject button = PrefabUI("Button", new Vector2(80, 80), typeof(Button), typeof(UIOverSceneObject), typeof(UIButtonOverObject));
		button.GetComponent<UIButtonOverObject>().image = button.GetComponent<Image>();
		GameObject slot = PrefabUI("ItemSlot", new Vector2(32, 32), typeof(UIOverSceneObject));
		GameObject reached = PrefabUI("LevelReachedEffect", new Vector2(90, 90));
		GameObject lockMesh = Prefab("Lock", typeof(MeshFilter));

		Host.RegisterScene(Name, () => Scene(a, label, button, slot, reached, lockMesh));
	}

	/// <summary>
	/// Makes a 60 by 30 button with an Image and an AudioSource, plus one label per extra name. For
	/// example, ButtonUI(bar, "Slot0", "Ammo") gives a slot with an Ammo label.
	/// </summary>
	static Button ButtonUI(GameObject parent, string name, params string[] children)
	{
		GameObject go = UI(parent, name, Vector2.zero, new Vector2(60, 30), typeof(Image), typeof(Button), typeof(AudioSource));
		foreach (string child in children) Label(go, child);
		return go.GetComponent<Button>();
	}

	/// <summary>A bar of the shop's items: a slot selects its item for sale.</summary>
	static ItemBar ShopBar(ItemShop shop, string name, ItemPool items, LevelAssets a)
	{
		// Each item takes 60 of width, so n items make a bar 60 * n wide. Each slot is a ButtonUI
		// button carrying an Ammo label.
		GameObject bar = UI(shop.gameObject, name, Vector2.zero, new Vector2(60 * items.items.Length, 60), typeof(ItemBar));
		var slots = new Button[items.items.Length];
		for (int i = 0; i < slots.Length; i++) slots[i] = ButtonUI(bar, "Slot" + i, "Ammo");
		return ItemBarOf(bar.GetComponent<ItemBar>(), items, slots, a);
	}

	/// <summary>The garage: the item shop and the skins (home) menus, the IAP shop and the player to dress.</summary>
	static ShopIAP Garage(LevelAssets a, GameObject menus, MenuManager menuManager, Menu hud)
	{
		// A player to dress. It has the same controller, skins and arsenal pools as the level
		// player, but no collider, rooster or resurrect wiring.
		GameObject player = new GameObject("Player", typeof(Player), typeof(Arsenal), typeof(AudioSource));
		player.GetComponent<Animator>().runtimeAnimatorController = a.playerController;
		player.GetComponent<Player>().skinData = a.skins;
		player.GetComponent<Player>().weaponsAudioSource = player.GetComponent<AudioSource>();
		player.GetComponent<Arsenal>().weaponData = a.weapons;
		player.GetComponent<Arsenal>().explosiveData = a.explosives;

		Garage garage = MenuUI<Garage>(menus, "Garage");
		ItemShop shop = MenuUI<ItemShop>(menus, "ItemShop");
		shop.itemName = Label(shop.gameObject, "ItemName");
		// The item name is localized through a LocalizedString on its label.
		shop.itemName.gameObject.AddComponent<LocalizedString>();
		// The label children named here are what the shop's buttons show: money, bigger-clip and
		// buy-ammo texts on Bullets, and the price on Upgrade.
		shop.buttonBullets = ButtonUI(shop.gameObject, "Bullets", "MoneyText", "LabelBiggerClip", "LabelBuyAmmo");
		shop.buttonUpgrade = ButtonUI(shop.gameObject, "Upgrade", "Price");
		shop.soundBuy = Clip("Buy");
		shop.soundMax = Clip("Max");
		shop.textMaxId = Str("Strings/Max");
		shop.weaponUpgrade = UI(shop.gameObject, "UpgradeBar", Vector2.zero, new Vector2(100, 20), typeof(UpgradeBar)).GetComponent<UpgradeBar>();
		shop.weaponUpgrade.full = Sprite("UpgradeFull", 16);
		shop.weaponUpgrade.empty = Sprite("UpgradeEmpty", 16);
		shop.weaponUpgrade.prefab = a.bulletIcon;
		shop.weaponbar = ShopBar(shop, "ShopWeapons", a.weapons, a);
		ShopBar(shop, "ShopExplosives", a.explosives, a);

		Home home = MenuUI<Home>(menus, "Home");
		home.products = a.products;
		home.skinData = a.skins;
		home.scrollRect = UI(home.gameObject, "Scroll", Vector2.zero, new Vector2(100, 300), typeof(ScrollRect)).GetComponent<ScrollRect>();
		home.scrollRect.content = UI(home.scrollRect.gameObject, "Content", Vector2.zero, new Vector2(100, 300)).GetComponent<RectTransform>();
		home.skinImagePrefab = PrefabUI("SkinImage", new Vector2(100, 100)).GetComponent<Image>();
		home.skinPreview = UI(home.gameObject, "Preview", Vector2.zero, new Vector2(100, 100), typeof(Image)).GetComponent<Image>();
		home.buttonUp = ButtonUI(home.gameObject, "Up");
		home.buttonDown = ButtonUI(home.gameObject, "Down");
		home.buttonEquip = ButtonUI(home.gameObject, "Equip");
		home.buttonBuy = ButtonUI(home.gameObject, "Buy", "Price", "FetchingPrice", "BuyText");
		home.buttonRestorePurchase = ButtonUI(home.gameObject, "Restore");
		home.buttonUp.onClick.AddListener(home.ScrollUp);
		home.buttonDown.onClick.AddListener(home.ScrollDown);
		home.buttonEquip.onClick.AddListener(home.EquipSkin);
		home.buttonBuy.onClick.AddListener(home.BuySkin);

		// Two tabs: ShopTab opens the item shop and HomeTab opens the skins menu.
		garage.submenus = new[] {
			new Garage.Submenu { menu = shop, button = ButtonUI(garage.gameObject, "ShopTab") },
			new Garage.Submenu { menu = home, button = ButtonUI(garage.gameObject, "HomeTab") },
		};
		foreach (Garage.Submenu submenu in garage.submenus) {
			submenu.button.gameObject.AddComponent<Pulsing>();
			// target is this tab's menu, captured by the click handler. The handler hides every
			// submenu before showing target, so only one tab's menu is visible.
			Menu target = submenu.menu;
			submenu.button.onClick.AddListener(() => { foreach (Garage.Submenu other in garage.submenus) other.menu.Hide(); target.Show(); });
		}

		// The IAP shop hangs on its own root object, not under the garage. Home and the shop are
		// then linked both ways, so the skins menu can buy and restore purchases through it.
		ShopIAP iap = IAPShop(new GameObject("ShopIAP"), menus, a);
		iap.skinMenu = home;
		home.shopIAP = iap;
		home.buttonRestorePurchase.onClick.AddListener(iap.RestorePurchases);
		garage.closeBtn = ButtonUI(garage.gameObject, "Close");
		// Closing hides both tab menus first, so neither stays visible over the HUD it returns to.
		garage.closeBtn.onClick.AddListener(() => { foreach (Garage.Submenu submenu in garage.submenus) submenu.menu.Hide(); menuManager.ShowMenu(hud); });
		IAPOffer(menus, "GoldOffer", iap, IAPItem.IAPType.Gold);
		ButtonUI(hud.gameObject, "GarageButton").onClick.AddListener(() => menuManager.ShowMenu(garage));
		// Returned so Scene can check the IAP menus when Escape is pressed.
		return iap;
	}

	static void Scene(LevelAssets a, GameObject label, GameObject button, GameObject slot, GameObject reached, GameObject lockMesh)
	{
		// An empty root for the milestones built at the end. The side-scrolling camera is given it
		// now.
		GameObject milestones = new GameObject("Milestones");
		new GameObject("Localization", typeof(LocalizationManager)).GetComponent<LocalizationManager>().languageData = a.languages;
		var sceneManager = new GameObject("SceneManager", typeof(global::SceneManager)).GetComponent<global::SceneManager>();
		sceneManager.loadingMessage = Str("Strings/Loading");
		new GameObject("EventSystem", typeof(EventSystem));

		GameObject ground = new GameObject("Ground");
		// The box is centred at (0, 10, 20) and is 50 long in z, so it spans z -5 to 45, past the
		// milestones at z 0, 15 and 30.
		GameObject bounds = new GameObject("Bounds", typeof(BoxCollider));
		bounds.transform.position = new Vector3(0, 10, 20);
		bounds.GetComponent<BoxCollider>().size = new Vector3(10, 10, 50);
		GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(SideScrolling));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 10, 0);
		// Pitched 60 degrees down and turned 90 degrees about y, the camera looks along +x, so the
		// milestone row along z runs across the view.
		cam.transform.rotation = Quaternion.Euler(60, 90, 0);
		SideScrolling scrolling = cam.GetComponent<SideScrolling>();
		scrolling.boundingCollider = bounds.GetComponent<BoxCollider>();
		scrolling.levelMilestones = milestones;
		scrolling.planeBase = ground.transform;

		GameObject canvas = new GameObject("Canvas", typeof(Canvas), typeof(TextFadeUpEventListener), typeof(ShowInfoBannerListener));
		GameObject parent = UI(canvas, "LevelMillestoneParent", Vector2.zero, Vector2.zero);
		canvas.GetComponent<TextFadeUpEventListener>().textPrefab = a.fadeUpText;
		canvas.GetComponent<TextFadeUpEventListener>().parent = parent.transform;
		Energy energy = UI(canvas, "Energy", new Vector2(60, 700), new Vector2(80, 20), typeof(Energy)).GetComponent<Energy>();
		energy.amount = Label(energy.gameObject, "Amount");
		energy.refillTime = 60;
		energy.refillPrice = 200;
		Money money = UI(canvas, "Money", new Vector2(200, 700), new Vector2(80, 20), typeof(Money)).GetComponent<Money>();
		Label(money.gameObject, "Amount");
		// Uses the total money here, where the level scene shows LevelMoney.
		money.moneyData = Money.MoneyData.TotalMoney;
		Button infoButton = UI(canvas, "InfoButton", new Vector2(1200, 600), new Vector2(60, 60), typeof(Image), typeof(Button), typeof(InfoButton), typeof(Animator)).GetComponent<Button>();
		// The info button starts hidden. ShowInfoBannerListener on the canvas holds it, and its
		// click handler hides it again after opening the info menu.
		infoButton.gameObject.SetActive(false);
		canvas.GetComponent<ShowInfoBannerListener>().infoButton = infoButton;
		new GameObject("InfoBanners", typeof(InfoBannerManager)).GetComponent<InfoBannerManager>().notifications = a.notifications;

		GameObject menus = UI(canvas, "Menus", Vector2.zero, Vector2.zero, typeof(MenuManager));
		MenuManager menuManager = menus.GetComponent<MenuManager>();
		Menu hud = MenuUI<Menu>(menus, "MapMenu");
		hud.pauseGame = false;
		menuManager.currentMenu = hud;
		// Escape quits from the bare map only: the HUD is hidden while another menu is shown.
		InputManagerSpecial escape = hud.gameObject.AddComponent<InputManagerSpecial>();
		// The four scroll buttons call the camera's SideScrolling directly, without going through
		// the menu manager.
		ButtonUI(hud.gameObject, "MoveLeft").onClick.AddListener(scrolling.MoveLeft);
		ButtonUI(hud.gameObject, "MoveLeftFast").onClick.AddListener(scrolling.MoveLeftFast);
		ButtonUI(hud.gameObject, "MoveRight").onClick.AddListener(scrolling.MoveRight);
		ButtonUI(hud.gameObject, "MoveRightFast").onClick.AddListener(scrolling.MoveRightFast);
		EnergyInfo energyInfo = MenuUI<EnergyInfo>(menus, "EnergyInfo");
		energyInfo.energyCmp = energy;
		energyInfo.refillIn = Label(energyInfo.gameObject, "RefillIn");
		energyInfo.countdown = Label(energyInfo.gameObject, "Countdown");
		energyInfo.refillOption = UI(energyInfo.gameObject, "RefillOption", Vector2.zero, Vector2.zero).GetComponent<RectTransform>();
		energyInfo.refillButton = UI(energyInfo.refillOption.gameObject, "RefillButton", Vector2.zero, new Vector2(40, 40), typeof(Button)).GetComponent<Button>();
		energyInfo.refillButton.onClick.AddListener(energyInfo.RefillNow);
		Label(energyInfo.refillButton.gameObject, "MoneyText");
		Settings settings = MenuUI<Settings>(menus, "Settings");
		settings.musicOnOff = UI(settings.gameObject, "Music", Vector2.zero, new Vector2(40, 40), typeof(Toggle)).GetComponent<Toggle>();
		settings.soundOnOff = UI(settings.gameObject, "Sound", Vector2.zero, new Vector2(40, 40), typeof(Toggle)).GetComponent<Toggle>();
		settings.musicOnOff.onValueChanged.AddListener(settings.MusicOnOff);
		settings.soundOnOff.onValueChanged.AddListener(settings.SoundOnOff);
		Label(settings.gameObject, "Title").gameObject.AddComponent<LocalizedString>().strId = Str("Strings/Start/Defend");
		ButtonUI(settings.gameObject, "Language").onClick.AddListener(settings.LanguageChange);
		ButtonUI(hud.gameObject, "SettingsButton").onClick.AddListener(() => menuManager.ShowMenu(settings));

		SurvivalModeStarter survival = new GameObject("SurvivalModeStarter", typeof(SurvivalModeStarter)).GetComponent<SurvivalModeStarter>();
		survival.gameData = a.gameStructure;
		survival.sceneManager = sceneManager;
		// Survival mode is unlocked once level 2 has been reached.
		survival.unlockedOnLevelReached = 2;
		survival.lockedNotification = MenuUI<Menu>(menus, "SurvivalLocked");
		ButtonUI(hud.gameObject, "SurvivalButton").onClick.AddListener(() => {
			survival.StartSurvivalMode();
			// The locked notice shows itself; as the current menu it hides the HUD, and its close button brings it back.
			if (survival.lockedNotification.gameObject.activeSelf) menuManager.ShowMenu(survival.lockedNotification);
		});
		InfoMenu infoMenu = MenuUI<InfoMenu>(menus, "InfoMenu");
		// Each of these four menus gets a Close button that returns to the HUD. The lambda
		// captures only menuManager and hud, so it is the same for all four.
		foreach (Menu m in new Menu[] { energyInfo, settings, infoMenu, survival.lockedNotification }) {
			m.closeBtn = UI(m.gameObject, "Close", Vector2.zero, new Vector2(40, 40), typeof(Button)).GetComponent<Button>();
			m.closeBtn.onClick.AddListener(() => menuManager.ShowMenu(hud));
		}
		infoMenu.GetComponent<ShowInfoBannerListener>().infoButton = infoButton;
		infoMenu.image = UI(infoMenu.gameObject, "Picture", Vector2.zero, new Vector2(64, 64), typeof(Image)).GetComponent<Image>();
		infoMenu.text = Label(infoMenu.gameObject, "Text");
		infoMenu.reward = Label(infoMenu.gameObject, "Reward");
		// The banner's content is filled into the info menu before the menu is shown, and then the
		// button is hidden.
		infoButton.onClick.AddListener(() => {
			infoButton.GetComponent<InfoButton>().SetupInfoMenu(infoMenu);
			menuManager.ShowMenu(infoMenu);
			infoButton.gameObject.SetActive(false);
		});

		// Built after escape and before its listener, which needs the returned shop's status,
		// success and failure menus.
		ShopIAP iap = Garage(a, menus, menuManager, hud);
		// The purchase menus show over the HUD: while one is, Escape closes only it.
		escape.onEscapeAction.AddListener(() => { if (!Array.Exists(new[] { iap.statusMenu, iap.iapSucceeded, iap.iapFailed }, m => m.gameObject.activeSelf)) escape.ApplicationQuit(); });
		// Runs after Garage so the garage menus are covered too. Passing true includes inactive
		// menus.
		foreach (Menu m in menuManager.GetComponentsInChildren<Menu>(true)) m.pauseGame = false;

		// Has fewer parts than the level's Jukebox: only the level-end listener and the start and
		// menu snapshots.
		GameObject jukebox = new GameObject("Jukebox", typeof(Jukebox), typeof(JukeboxLevelEndListener));
		Jukebox music = jukebox.GetComponent<Jukebox>();
		music.mixer = a.mixer;
		music.startLevel = a.mixer.FindSnapshot("StartLevel");
		music.menuPresets = a.mixer.FindSnapshot("Menu");

		for (int level = 1; level <= 3; level++) {
			GameObject m = Host.Child(milestones, "Level" + level);
			// Milestones stand 15 apart along z: level 1 at 0, level 2 at 15 and level 3 at 30.
			m.transform.position = new Vector3(0, 0, 15 * (level - 1));
			m.AddComponent<CapsuleCollider>().radius = 1;
			m.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			m.AddComponent<AudioSource>().clip = Clip("Go", 0.2f);
			LevelMilestone milestone = m.AddComponent<LevelMilestone>();
			milestone.notifications = a.notifications;
			// The items shown at a milestone come from the weapon and tower pools only.
			milestone.itemInfo = new[] { a.weapons, a.towers };
			milestone.itemSlotPrefab = slot.GetComponent<Image>();
			milestone.itemInfoTrans = Build.Child(m, "ItemInfo", new Vector3(0, 2, 0)).transform;
			milestone.label = label.GetComponent<Text>();
			milestone.button = button.GetComponent<Button>();
			milestone.levelReachedEffect = reached;
			milestone.lockMesh = lockMesh;
			milestone.levelString = Str("Strings/Level");
			milestone.episodeIndex = 1;
			milestone.levelIndex = level;
			// Every milestone loads the same LevelScene name. episodeIndex 1 and levelIndex tell
			// which level it stands for.
			milestone.loadLevelEvent.AddListener(() => sceneManager.LoadLevel(LevelScene.Name));
			// The failure event opens the energy info menu, whose refill button can top up energy.
			milestone.unableToLoadLevel.AddListener(() => menuManager.ShowMenu(energyInfo));
		}
	}
}
