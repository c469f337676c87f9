/*
 * Heals the scene's Player by its maxHealth and plays an optional effect at its position; doses
 * are counted in Arsenal.DrinkPotion.
 */
using UnityEngine;

[RequireComponent(typeof(ItemUI))]
[RequireComponent(typeof(ItemProgress))]
[RequireComponent(typeof(Item))]
[RequireComponent(typeof(Ammo))]
[AddComponentMenu("Scripts/Player/Health Potion")]
public class Potion : MonoBehaviour {

	public Effect effect;

	public void Drink() {
		Player player = FindObjectOfType<Player>();
		Health playerHealth = player.GetComponent<Health>();
		playerHealth.Heal(playerHealth.maxHealth);

		if (effect != null) {
			Instantiate(effect, player.transform.position, Quaternion.identity);
		}
	}

}
