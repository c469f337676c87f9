// Host-side helpers to make what the Unity editor would hold: prefabs, UI rects, placeholder art, animator data.
using System;
using HUD;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
	public static T Add<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	public static GameObject Prefab(string name, params Type[] components)
	{
		return Host.Prefab(name, components);
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] components)
	{
		GameObject go = Host.Child(parent, name);
		go.transform.localPosition = localPosition;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>States start disabled in the prefab, as their checkbox is in Unity; the state machine enables the current one.</summary>
	public static void DisableStates(GameObject go)
	{
		foreach (State state in go.GetComponents<State>()) state.enabled = false;
	}

	/// <summary>A UI element: a rect of the given size at a screen position under its parent.</summary>
	public static GameObject UI(GameObject parent, string name, Vector2 position, Vector2 size, params Type[] components)
	{
		GameObject go = parent == null ? new GameObject(name) : Host.Child(parent, name);
		var rect = go.AddComponent<RectTransform>();
		rect.sizeDelta = size;
		rect.localPosition = position;
		foreach (Type t in components) go.AddComponent(t);
		foreach (Graphic g in go.GetComponents<Graphic>()) g.raycastTarget = false;
		return go;
	}

	/// <summary>A menu in the middle of the screen.</summary>
	public static T MenuUI<T>(GameObject parent, string name) where T : Menu
	{
		return UI(parent, name, new Vector2(Screen.width / 2, Screen.height / 2), new Vector2(10, 10)).AddComponent<T>();
	}

	/// <summary>A text label.</summary>
	public static Text Label(GameObject parent, string name, Vector2 position = default(Vector2))
	{
		return UI(parent, name, position, new Vector2(80, 20), typeof(Text)).GetComponent<Text>();
	}

	/// <summary>A UI prefab: an image of the given size that is not a raycast target.</summary>
	public static GameObject PrefabUI(string name, Vector2 size, params Type[] components)
	{
		GameObject go = Prefab(name);
		go.AddComponent<RectTransform>().sizeDelta = size;
		go.AddComponent<Image>().raycastTarget = false;
		foreach (Type t in components) go.AddComponent(t);
		foreach (Graphic g in go.GetComponents<Graphic>()) g.raycastTarget = false;
		return go;
	}

	/// <summary>An item bar over its slots, showing locked items with a lock, painted as the game's bars are:
	/// grey when locked, yellow when selected, red with no ammo.</summary>
	public static ItemBar ItemBarOf(ItemBar bar, ItemPool items, Button[] slots, LevelAssets a)
	{
		bar.itemData = items;
		bar.slots = slots;
		bar.hideLockedItems = false;
		bar.lockedIcon = a.bulletIcon.GetComponent<Image>();
		bar.lockedItemColor = new Color(0.5f, 0.5f, 0.5f);
		bar.selectedItem = new Color(1, 1, 0);
		bar.emptyAmmo = new Color(1, 0, 0);
		return bar;
	}

	/// <summary>The in-app shop on an object, with its status, succeeded and failed menus, each closed by its button;
	/// they leave the pause to the menu they open over.</summary>
	public static ShopIAP IAPShop(GameObject go, GameObject menus, LevelAssets a)
	{
		ShopIAP iap = go.AddComponent<ShopIAP>();
		iap.products = a.products;
		iap.potionItems = a.potions;
		iap.statusMenu = MenuUI<Menu>(menus, "IAPStatus");
		iap.iapSucceeded = MenuUI<Menu>(menus, "IAPSucceeded");
		iap.iapFailed = MenuUI<Menu>(menus, "IAPFailed");
		foreach (Menu m in new[] { iap.statusMenu, iap.iapSucceeded, iap.iapFailed }) {
			m.closeBtn = UI(m.gameObject, "Close", Vector2.zero, new Vector2(40, 40), typeof(Button)).GetComponent<Button>();
			m.closeBtn.onClick.AddListener(m.Hide);
			m.pauseGame = false;
		}
		return iap;
	}

	/// <summary>An in-app offer: its price with the buy text, the amount, and a buy button with the fetching-price text.</summary>
	public static IAPItem IAPOffer(GameObject parent, string name, ShopIAP iap, IAPItem.IAPType type)
	{
		IAPItem offer = UI(parent, name, Vector2.zero, new Vector2(100, 40), typeof(IAPItem)).GetComponent<IAPItem>();
		offer.iapShop = iap;
		offer.type = type;
		offer.text = Label(offer.gameObject, "Price");
		Label(offer.text.gameObject, "BuyText");
		offer.amount = Label(offer.gameObject, "Amount");
		offer.buyButton = UI(offer.gameObject, "Buy", Vector2.zero, new Vector2(60, 30), typeof(Image), typeof(Button)).GetComponent<Button>();
		Label(offer.buyButton.gameObject, "FetchingPrice");
		return offer;
	}

	/// <summary>Blank placeholder art.</summary>
	public static Sprite Sprite(string name, int size = 32)
	{
		return new Sprite { name = name, texture = new Texture2D(size, size), textureRect = new Rect(0, 0, size, size) };
	}

	public static AudioClip Clip(string name, float length = 0.5f)
	{
		return new AudioClip { name = name, length = length };
	}

	public static Mesh Mesh(Vector3 size)
	{
		return new Mesh { bounds = new Bounds(Vector3.zero, size) };
	}

	/// <summary>An animator controller with one state that ends with the given events, as effects have.</summary>
	public static RuntimeAnimatorController Effect(float length, params string[] events)
	{
		var controller = new RuntimeAnimatorController { name = "Effect" };
		RuntimeAnimatorController.State state = controller.AddState("Play", null, length);
		for (int i = 0; i < events.Length; i++) state.Event(length * (i + 1) / events.Length, events[i]);
		return controller;
	}

	public static Upgrade Upgrade(params int[] valuesAndPrices)
	{
		var upgrade = new Upgrade { levels = new Upgrade.Level[valuesAndPrices.Length / 2] };
		for (int i = 0; i < upgrade.levels.Length; i++)
			upgrade.levels[i] = new Upgrade.Level { value = valuesAndPrices[2 * i], price = valuesAndPrices[2 * i + 1] };
		return upgrade;
	}

	public static LocalizedStringId Str(string id)
	{
		return new LocalizedStringId { id = id };
	}
}
