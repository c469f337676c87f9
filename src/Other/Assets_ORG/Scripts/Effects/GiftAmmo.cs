/*
 * Ammo gift for one item. Open grants a full clip when the item is a weapon, otherwise one unit.
 * It then shows a "+amount" popup with the item's icon at the gift's screen position and re-arms
 * the player's current weapon. IsAvailable requires the ammo to be finite and the item unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/Effects/Gift/Ammo")]
public class GiftAmmo : Gift {

	public Item item;
	public RectTransform effectPrefab;

	public override void Open() {
		Ammo ammo = item.GetComponent<Ammo>();

		int amount = 1;

		if (item.GetComponent<Weapon>() != null) {
			amount = ammo.maxAmmoInClip;
		}

		ammo.GiveAmmoGift(amount);

		Canvas canvas = ObjectAccessor<Canvas>.instance;
		// The popup parent is found by name under the canvas singleton.
		Transform parent = Helpers.FindRecursive(canvas.transform, "HealthbarParent");

		RectTransform effect = Instantiate(effectPrefab);
		effect.transform.SetParent(parent);

		Text text = effect.GetComponentInChildren<Text>();
		text.text = "+" + amount;

		Image image = effect.GetComponent<Image>();
		image.sprite = item.GetComponent<ItemUI>().icon;


		Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
		// WorldToScreenPoint yields pixel coordinates, which are assigned directly as the UI
		// element's position.
		effect.transform.position = pos;

		Player player = ObjectAccessor<Player>.instance;
		Arsenal arsenal = player.GetComponent<Arsenal>();

		arsenal.Arm(arsenal.weapon.GetComponent<Item>());
	}

	public override bool IsAvailable() {
		bool available = false;

		ItemProgress progress = item.GetComponent<ItemProgress>();
		Ammo ammo = item.GetComponent<Ammo>();

		if (!ammo.infiniteAmmo && !progress.IsLocked()) {
			available = true;
		}

		return available;
	}
}
