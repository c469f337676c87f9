/*
 * When destroyed, heals the Player found in the scene by health points, if one exists.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Effects/Medpack")]
public class Medpack : Effect {

	public int health = 100;

	void OnDestroy() {
		Player player = FindObjectOfType<Player>();
		if (player == null) {
			return;
		}
		Health h = player.GetComponent<Health>();
		h.Heal(health);
	}
}
