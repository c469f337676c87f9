/*
 * Opens the garage menus of the map scene and checks their effects on Progress.data, on item
 * components and on the save read back by Serializer.Load. LoadGarage loads the map at a reached
 * level, shows the Garage menu and steps once. Menu and TextOf reach menus that are not shown and
 * labels held by named children. The tests cover buying ammo and upgrades, the max limits, the
 * unable-to-buy callback, in-app purchases with approvePurchases off and on, restoring purchases
 * by platform, choosing a skin on Home, and achievement progress reported through Social as
 * zombies die.
 */
using System.Collections.Generic;
using System.Linq;
using HUD;
using Menus;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using Xunit;

/// <summary>The item shop, in-app purchases, skins and achievements.</summary>
public class ShopTests : GameTest
{
	void LoadGarage(int levelReached = 1)
	{
		LoadMap(levelReached);
		Find<MenuManager>().ShowMenu(Find<MenuManager>().GetComponentsInChildren<Garage>(true)[0]);
		Host.Step();
	}

	/// <summary>
	/// The true argument also searches inactive children, so a menu that is not shown is still
	/// found. The first match is returned.
	/// </summary>
	static T Menu<T>() where T : Menu { return Find<MenuManager>().GetComponentsInChildren<T>(true)[0]; }

	static string TextOf(Button button, string child) { return button.transform.FindChild(child).GetComponent<Text>().text; }

	[Fact]
	public void TheItemShopSellsAmmoAndUpgradesForMoneyAndSavesThem()
	{
		Progress.data.levelReached = 2;
		LoadGarage(2);
		ItemShop shop = Find<ItemShop>();
		Assert.True(shop.buttonBullets.transform.FindChild("LabelBiggerClip").gameObject.activeSelf);
		// Before any item is selected, the bullets button shows the bigger-clip label and a price
		// of 100, and the upgrade button shows 150.
		Assert.Equal("100", TextOf(shop.buttonBullets, "MoneyText"));
		Assert.Equal("150", shop.buttonUpgrade.GetComponentInChildren<Text>().text);

		ItemBar weapons = Find<ItemBar>(b => b.name == "ShopWeapons"), bombs = Find<ItemBar>(b => b.name == "ShopExplosives");
		weapons.slots[1].onClick.Invoke();
		Host.Step();
		Assert.Equal("Rifle", shop.itemName.text);
		// Painted as in the level: the selected weapon yellow, a bomb with no ammo red, a locked bomb grey.
		Assert.Equal(new Color(1, 1, 0), weapons.slots[1].GetComponent<Image>().color);
		Assert.Equal(new Color(1, 0, 0), bombs.slots[1].GetComponent<Image>().color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), bombs.slots[3].GetComponent<Image>().color);
		Ammo rifle = assets.rifle.GetComponent<Ammo>();
		// The bullets price is ten rounds at the rifle's ammoPrice, written as a plain integer
		// string.
		Assert.Equal(rifle.ammoPrice * 10 + "", TextOf(shop.buttonBullets, "MoneyText"));
		Progress.data.money = 1000;
		shop.SelectItem(assets.rifle);
		// With 1000 money, one bullet purchase brings the rifle to 40 rounds for 50, leaving 950.
		// One upgrade then costs 150, leaving 800, and damage level 1 gives a value of 5.
		shop.buttonBullets.onClick.Invoke();
		Assert.Equal(40, rifle.currentAmmo);
		Assert.Equal(950, Progress.data.money);

		Damage damage = assets.rifle.GetComponent<Damage>();
		shop.buttonUpgrade.onClick.Invoke();
		Assert.Equal(1, damage.damage.level);
		Assert.Equal(800, Progress.data.money);
		Assert.Equal(5, damage.damage.GetValue());
		Assert.Equal(1, shop.weaponUpgrade.currentUpgrades);
		// The upgrade is logged as an ItemUpgrade analytics event with level 1 and saved at once.
		// Serializer.Load therefore already reads the new money and the damage level of item index
		// 1.
		Assert.Contains(Analytics.events, e => e.Key == "ItemUpgrade" && (int)e.Value["level"] == 1);
		Assert.Equal(800, Serializer.Load().money);
		Assert.Equal(1, Serializer.Load().items[1].damageLevel);

		// The second explosives slot is the firebomb. One purchase adds a single bomb for 50,
		// leaving 750.
		bombs.slots[1].onClick.Invoke();
		shop.buttonBullets.onClick.Invoke();
		Assert.Equal(1, assets.firebomb.GetComponent<Ammo>().currentAmmo);
		Assert.Equal(750, Progress.data.money);
	}

	[Fact]
	public void AtFullAmmoOrMaxLevelTheShopShowsMaxAndWithoutMoneyItSellsNothing()
	{
		LoadGarage(2);
		ItemShop shop = Find<ItemShop>();
		Ammo rifle = assets.rifle.GetComponent<Ammo>();
		rifle.currentAmmo = rifle.maxAmmo;
		Progress.data.money = 5000;
		shop.SelectItem(assets.rifle);
		// At full ammo the bullets button reads max and holds soundMax as its clip, and a click
		// takes no money.
		Assert.Equal("max", TextOf(shop.buttonBullets, "MoneyText"));
		Assert.Equal(shop.soundMax, shop.buttonBullets.GetComponent<AudioSource>().clip);
		shop.buttonBullets.onClick.Invoke();
		Assert.Equal(5000, Progress.data.money);

		shop.buttonUpgrade.onClick.Invoke();
		shop.buttonUpgrade.onClick.Invoke();
		// Two upgrades take the rifle to level 2, where the label reads max. A third click leaves
		// the level at 2.
		Assert.Equal(2, assets.rifle.GetComponent<Damage>().damage.level);
		Assert.Equal("max", shop.buttonUpgrade.GetComponentInChildren<Text>().text);
		shop.buttonUpgrade.onClick.Invoke();
		Assert.Equal(2, assets.rifle.GetComponent<Damage>().damage.level);

		Progress.data.money = 0;
		rifle.currentAmmo = 0;
		// With no money and chanceOfInvokeOnUnableToBuy at 100, a click buys nothing and
		// onUnableToBuy fires exactly once.
		shop.chanceOfInvokeOnUnableToBuy = 100;
		int unable = 0;
		shop.onUnableToBuy.AddListener(() => unable++);
		shop.SelectItem(assets.rifle);
		shop.buttonBullets.onClick.Invoke();
		Assert.Equal(0, rifle.currentAmmo);
		Assert.Equal(1, unable);
	}

	[Fact]
	public void TheStoreShowsPricesOnceInitializedAndAnsweresEveryPurchaseUnpaid()
	{
		LoadGarage();
		IAPItem gold = Find<IAPItem>();
		Assert.True(gold.buyButton.interactable);
		// Once the store is set up, it lists three products, and the gold item shows its amount
		// with a thousands separator.
		Assert.Equal(3, Find<StoreBinder>().storeController.products.all.Length);
		Assert.Equal("1,000", gold.amount.text);

		// Without approval the purchase fails. The status menu is gone, the failed menu is shown,
		// no money is granted and nothing is saved. The failed menu's close button hides it.
		gold.buyButton.onClick.Invoke();
		Assert.False(Find<Menu>(m => m.name == "IAPStatus") != null);
		Menu failed = Find<Menu>(m => m.name == "IAPFailed");
		Assert.Equal(0, Progress.data.money);
		Assert.False(Serializer.SaveExists());
		failed.closeBtn.onClick.Invoke();
		Assert.False(failed.gameObject.activeSelf);
	}

	[Fact]
	public void AnApprovedPurchaseGrantsGoldPotionsOrTheSkinAndSaves()
	{
		LoadGarage();
		UnityPurchasing.approvePurchases = true;
		ShopIAP shop = Find<ShopIAP>();

		// With approvePurchases set, gold_1000 grants 1000 money and shows the success menu, and
		// potions_3 brings potion ammo to 4.
		shop.BuyIAP("gold_1000");
		Assert.Equal(1000, Progress.data.money);
		Assert.NotNull(Find<Menu>(m => m.name == "IAPSucceeded"));
		shop.BuyIAP("potions_3");
		Assert.Equal(4, assets.potion.GetComponent<Ammo>().currentAmmo);
		Home home = Menu<Home>();
		Find<MenuManager>().ShowMenu(home);
		home.ScrollDown();
		Assert.True(home.buttonBuy.gameObject.activeSelf);
		// Buying the skin on Home unlocks it, hides the buy button, enables equip and saves both
		// skins as unlocked.
		home.buttonBuy.onClick.Invoke();
		Assert.False(assets.skins.skins[1].locked);
		Assert.False(home.buttonBuy.gameObject.activeSelf);
		Assert.True(home.buttonEquip.interactable);
		Assert.Equal(new[] { false, false }, Serializer.Load().skinsLocked);
		// The saved items list all weapons, then all explosives, so the index equal to the two
		// counts added holds the potion.
		Assert.Equal(4, Serializer.Load().items[assets.weapons.items.Length + assets.explosives.items.Length].currentAmmo);
	}

	[Fact]
	public void PurchasesAreRestoredOnlyOnIPhone()
	{
		LoadGarage();
		var shop = Find<ShopIAP>();
		Host.Step();
		// On the default platform, RestorePurchases opens no status menu. On IPhonePlayer the Home
		// button restores the purchases and logs success.
		shop.RestorePurchases();
		Assert.Null(Find<Menu>(m => m.name == "IAPStatus"));
		Host.platform = RuntimePlatform.IPhonePlayer;
		Menu<Home>().buttonRestorePurchase.onClick.Invoke();
		Assert.Null(Find<Menu>(m => m.name == "IAPStatus"));
		Assert.Contains("RestorePurchases Succeeded!", Host.log);
	}

	[Fact]
	public void HomeScrollsThroughSkinsAndEquipsAnUnlockedOneOnThePlayer()
	{
		LoadGarage();
		Home home = Menu<Home>();
		Find<MenuManager>().ShowMenu(home);
		// Home lists two skins. Showing Garage and then Home again must not add skin entries.
		Assert.Equal(2, home.scrollRect.content.childCount);
		Find<MenuManager>().ShowMenu(Menu<Garage>());
		Find<MenuManager>().ShowMenu(home);
		Host.Step();
		Assert.Equal(2, home.scrollRect.content.childCount);
		Assert.False(home.buttonUp.interactable);
		Assert.True(home.buttonEquip.interactable);
		Assert.False(home.buttonBuy.gameObject.activeSelf);

		// Scrolling down reaches the locked Cowboy skin. Down and equip become disabled and buy is
		// shown, and a further ScrollDown stays on Cowboy.
		home.buttonDown.onClick.Invoke();
		Assert.Equal("CowboyPicture", home.skinPreview.sprite.name);
		Assert.False(home.buttonDown.interactable);
		Assert.False(home.buttonEquip.interactable);
		Assert.True(home.buttonBuy.gameObject.activeSelf);
		home.ScrollDown();
		Assert.Equal("CowboyPicture", home.skinPreview.sprite.name);

		// Unlocking the skin directly lets equip set skinId 1 and save it. The player's first
		// child is then the Cowboy skin, and it is the only AIPlayer the player holds.
		assets.skins.skins[1].locked = false;
		home.buttonEquip.onClick.Invoke();
		Host.Step();
		Assert.Equal(1, Progress.data.skinId);
		Assert.Equal(1, Serializer.Load().skinId);
		Transform skin = Find<Player>().transform.GetChild(0);
		Assert.StartsWith("Cowboy", skin.name);
		Assert.NotNull(skin.GetComponent<AIPlayer>());
		Assert.Single(Find<Player>().GetComponentsInChildren<AIPlayer>());
	}

	[Fact]
	public void KilledMonstersReportAchievementProgressUntilItCompletes()
	{
		// The 50 reported before the level loads becomes the achievement's current progress.
		Social.ReportProgress("killer", 50, null);
		LoadArena();
		AchievementData killer = assets.killer;
		// Each kill here adds 100 divided by reportCount. With 4 that is 25, so two kills give 75
		// and then 100, which completes the achievement and shows the banner.
		killer.reportCount = 4;
		Assert.Equal(50, killer.currenProgress);

		for (int i = 0; i < 2; i++) {
			KillAZombie(i);
			Assert.Equal(50 + 25 * (i + 1), Social.ProgressOf("killer"));
		}
		Assert.True(killer.completed);
		Assert.True(GameCenterPlatform.bannerShown);

		killer.completed = false;
		killer.currenProgress = 50;
		// After a reset to 50 with reportCount 6, three kills take the progress to exactly 100 and
		// complete it again.
		killer.reportCount = 6;
		for (int i = 0; i < 3; i++) KillAZombie(i);
		Assert.Equal(100, Social.ProgressOf("killer"));
		Assert.True(killer.completed);
	}

	void KillAZombie(int i)
	{
		// Call i stands its zombie at x = 3i, so each call uses its own spot. The wait ends once
		// the zombie's Monster component is gone.
		Monster zombie = Stand(assets.zombie, new Vector3(3 * i, 0, 20));
		Host.Step();
		zombie.GetComponent<Health>().Kill();
		Until(() => zombie.GetComponent<Monster>() == null, 3);
	}
}
